using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using PlayerPrefsEditor.Internal;
#endif

/// <summary>
/// Add &amp; remove playerprefs on the fly
/// </summary>
public class PlayerPrefsController : MonoBehaviour {
    public void AddTestStrings() {
#if UNITY_EDITOR
        string[] testKeys = GenerateTestKeys(5);

        foreach (string testKey in testKeys) {
            PlayerPrefs.SetString(testKey, testKey);
            PlayerPrefs.Save();
        }
#endif
    }
    public void AddTestInt() {
#if UNITY_EDITOR
        string[] testKeys = GenerateTestKeys(5);

        int index = 0;
        foreach (string testKey in testKeys) {
            PlayerPrefs.SetInt(testKey, index);
            index++;
            PlayerPrefs.Save();
        }
#endif
    }
    public void AddTestFloat() {
#if UNITY_EDITOR
        string[] testKeys = GenerateTestKeys(5);

        int index = 0;
        foreach (string testKey in testKeys) {
            PlayerPrefs.SetFloat(testKey, index);
            index++;
            PlayerPrefs.Save();
        }
#endif
    }



    public void RemoveTestStrings() {
#if UNITY_EDITOR
        foreach (KeyValuePair<string, string> pair in PlayerPrefsHandler.GetAllKeyValues()) {
            if (pair.Key.EndsWith("_test")) {
                PlayerPrefs.DeleteKey(pair.Key);
                PlayerPrefs.Save();
            }
        }
#endif
    }
    public void RemoveTestInt() {
#if UNITY_EDITOR
        foreach (KeyValuePair<string, int> pair in PlayerPrefsHandler.GetAllKeyValues<int>()) {
            if (pair.Key.EndsWith("_test")) {
                PlayerPrefs.DeleteKey(pair.Key);
                PlayerPrefs.Save();
            }
        }
#endif
    }
    public void RemoveTestFloat() {
#if UNITY_EDITOR
        foreach (KeyValuePair<string, float> pair in PlayerPrefsHandler.GetAllKeyValues<float>()) {
            if (pair.Key.EndsWith("_test")) {
                PlayerPrefs.DeleteKey(pair.Key);
                PlayerPrefs.Save();
            }
        }
#endif
    }



    public void DeleteAll() {
#if UNITY_EDITOR
        PlayerPrefs.DeleteAll();
#endif
    }



#if UNITY_EDITOR
    string[] GenerateTestKeys(int amount) {
        List<string> keys = new List<string>();

        int i = 0;
        while (i < amount) {
            string key = string.Format("{0}_test", System.DateTime.Now.Millisecond);
            if (!keys.Contains(key)) {
                keys.Add(key);
                i++;
            }
        }

        return keys.ToArray();
    }
#endif
}
