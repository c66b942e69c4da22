using Coffee.UIEffects;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guarantees that a Button is on the same object as this component.
/// </summary>
[RequireComponent (typeof(Button))]
public class PlayButtonClickAudio : MonoBehaviour
{
    private Button button;
    private const string IS_SOUND = "IsSound";

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        // The listener is added each time the object is enabled and removed each time it is
        // disabled; the button's other listeners stay.
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(PlayAudio);
        }
    }

    private void OnDisable()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.RemoveListener(PlayAudio);
        }
    }

    void PlayAudio()
    {
        // When the key was never written, no sound plays.
        if (PlayerPrefs.HasKey(IS_SOUND))
        {
            if (PlayerPrefs.GetInt(IS_SOUND) == 1)
            {
                AudioManager.Instance.buttonAS.Play();
            }
        }
    }

}
