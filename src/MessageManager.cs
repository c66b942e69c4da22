using UnityEngine;

/// <summary>
/// Shows a message line through the message event.
/// </summary>
public class MessageManager : MonoBehaviour
{
    public static MessageManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void AddMessage(string text, int type)
    {
        EventsController.RaiseSendMsgEvent(text, type);
    }
}
