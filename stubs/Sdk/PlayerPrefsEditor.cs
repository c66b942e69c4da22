// Stand-in for PlayerPrefs Editor: lists the saved prefs through the engine's PlayerPrefs.GetAll().
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlayerPrefsEditor.Internal
{
	public static class PlayerPrefsHandler
	{
		public static List<KeyValuePair<string, string>> GetAllKeyValues()
		{
			return GetAllKeyValues<string>();
		}

		public static List<KeyValuePair<string, T>> GetAllKeyValues<T>()
		{
			return PlayerPrefs.GetAll().Where(p => p.Value is T).Select(p => new KeyValuePair<string, T>(p.Key, (T)p.Value)).ToList();
		}
	}
}
