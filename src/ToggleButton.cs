/*
 * Drives one on/off settings button. On enable it reads the setting chosen by toggleType, either
 * from PlayerPrefs or from the user's notification setting. It then shows the matching sprite,
 * hooks the click handler and reports the state through OnToggle. Each click flips the state,
 * writes it back, redraws the button and raises OnToggle again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Runs this component's callbacks after scripts with a lower execution order, such as the default
/// 0.
/// </summary>
[DefaultExecutionOrder(21)]
public class ToggleButton : MonoBehaviour
{
    public Sprite toggleOn;
    public Sprite toggleOff;
    public Button button;
    public ToggleType toggleType;
    public float toggleOffAlpha = 0.6f;
    public event Action<bool> OnToggle;
    bool state;

    void OnEnable()
    {
        switch (toggleType)
        {
            case ToggleType.IsSound:
                // A PlayerPrefs key that was never set reads as 0, so an unset setting starts as
                // off.
                state = PlayerPrefs.GetInt("IsSound") == 1;
                break;
            case ToggleType.IsMusic:
                state = PlayerPrefs.GetInt("BgMusic") == 1;
                break;
            case ToggleType.IsHaptic:
                state = PlayerPrefs.GetInt("ishaptic") == 1;
                break;
            case ToggleType.Notification:
                state = GameManager.User.GetNotificationSetting() == 1;
                break;
        }


        if (!state)
        {
            button.image.sprite = toggleOff;
            // Off keeps the image's current tint and only lowers its alpha to toggleOffAlpha; on
            // resets the color to opaque white.
            button.image.color = new Color(button.image.color.r, button.image.color.g, button.image.color.b,
                toggleOffAlpha);
        }
        else
        {
            button.image.sprite = toggleOn;
            button.image.color = Color.white;
        }

        // Added on enable and removed on disable, so repeated enables never register the handler
        // twice.
        button.onClick.AddListener(ChangeToggleState);
        OnToggle?.Invoke(state);
    }

    void OnDisable()
    {
        button.onClick.RemoveListener(ChangeToggleState);
    }

    void ChangeToggleState()
    {
        state = !state;

        switch (toggleType)
        {
            case ToggleType.IsSound:
                // This case flips the stored value on its own instead of writing state, so it
                // stays in step only while the two already agree.
                PlayerPrefs.SetInt("IsSound", PlayerPrefs.GetInt("IsSound") == 0 ? 1 : 0);
                break;
            case ToggleType.IsMusic:
                AudioManager.Instance.ToggleMusic();
                break;
            case ToggleType.IsHaptic:
                PlayerPrefs.SetInt("ishaptic", state ? 1 : 0);
                break;
            case ToggleType.Notification:
                GameManager.User.SetNotificationSetting(state ? 1 : 0);
                break;
        }

        if (!state)
        {
            button.image.sprite = toggleOff;
            button.image.color = new Color(button.image.color.r, button.image.color.g, button.image.color.b,
                toggleOffAlpha);
        }
        else
        {
            button.image.sprite = toggleOn;
            button.image.color = Color.white;
        }

        OnToggle?.Invoke(state);
    }
}
