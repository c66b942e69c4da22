/*
 * Drives the notification banner: showing writes the label before activating the banner, while
 * hiding only deactivates it and leaves the old label text in place.
 */
using TMPro;
using UnityEngine;

public class UI : MonoBehaviour
{
    public static UI Instance;

    [SerializeField] private GameObject notification;
    [SerializeField] private TMP_Text notificationLabel;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowNotificationWithLabel(string label)
    {
        notificationLabel.text = label;
        notification.SetActive(true);
    }

    public void HideNotification()
    {
        notification.SetActive(false);
    }
}
