/*
 * Displays each message sent through EventsController.OnSendMsgEvent while the object is enabled,
 * subscribing in OnEnable and unsubscribing in OnDisable.
 */
using Coffee.UIEffects;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MsgUI : MonoBehaviour
{
    public TMP_Text msgText;
    public CanvasGroup canvasGroup;
    public Color[] textColor;

    private void Awake()
    {
    }
    private void OnEnable()
    {
        EventsController.OnSendMsgEvent += MsgReceived;
    }

    private void OnDisable()
    {
        EventsController.OnSendMsgEvent -= MsgReceived;
    }

    void MsgReceived(string msg,int positive)
    {
        msgText.text = msg;

        // Each message starts in an orange tint that fades to white over 0.1 s.
        msgText.color = new Color(247 / 255f, 169 / 255f, 78 / 255f);
        msgText.DOColor(Color.white, 0.1f);

    }
}
