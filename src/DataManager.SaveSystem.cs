using UnityEngine;

public partial class DataManager
{
    /// <summary>
    /// Saved game data: each mission's result (stars and seconds left).
    /// </summary>
    public class SaveSystem
    {
        public static SaveSystem Instance = new SaveSystem();

        public void SaveNewMission(int level, int stars, int timeLeft)
        {
            PlayerPrefs.SetInt("Mission" + level + "Stars", stars);
            PlayerPrefs.SetInt("Mission" + level + "TimeLeft", timeLeft);
            PlayerPrefs.Save();
        }
    }
}
