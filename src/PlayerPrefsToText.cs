/*
 * Writes prefix plus the integer saved under the key's enum name into the label once, at Start; a
 * missing key shows 0.
 */
using UnityEngine;
using TMPro;

public class PlayerPrefsToText : MonoBehaviour
{
    public TMP_Text label;
    public PPKeys key;
    public string prefix;

    private void Awake()
    {
    }

    private void Start()
    {
        CustomUpdate();
    }

    private void CustomUpdate()
    {
        label.text = prefix + PlayerPrefs.GetInt(key.ToString());
    }
}
