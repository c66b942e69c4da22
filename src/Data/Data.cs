/*
 * Singleton whose levelNum reads the saved LevelNo value, or 0 when none is saved.
 */
using UnityEngine;

namespace Data
{
    public class Data
    {
        public static readonly Data Instance = new Data();

        public int levelNum
        {
            get { return PlayerPrefs.GetInt("LevelNo", 0); }
        }
    }
}
