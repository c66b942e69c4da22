using Coffee.UIEffects;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows one message line, briefly tinted with the colour for its type and then faded to white.
/// </summary>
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

        msgText.color = textColor[positive];
        // Over 0.1 s.
        msgText.DOColor(Color.white, 0.1f);

    }
}
