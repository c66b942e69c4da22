/*
 * Spawns floating text for player events received from EventsController. Coin gains and bulk rock
 * deposits become canvas text that pops in, holds, drifts and fades, while damage numbers become
 * world-space text removed after a fixed time. Subscriptions are added in OnEnable and removed in
 * OnDisable. Coin and deposit text is suppressed while GameHelper.IsAnimalPrize is set. Every text
 * appears after a 0.1 s coroutine delay, so this component must stay active for the text to show.
 */
using System.Collections;
using DG.Tweening;
using Funly.SkyStudio;
using I2.Loc;
using MoreMountains.Feedbacks;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Spine;

public class PlayerUI : MonoBehaviour
{
    public enum FloatingTextType
    {
        None,Rock,Coin
    }
    public Transform floatingText;
    [SerializeField] private bool showPopup;
    [SerializeField] private int _totalRock;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        EventsController.OnPlayerGetCoinEvent += PlayerGetCoin;
        EventsController.OnPlayerDamageDealEvent += PlayerDamageDealCallback;
        EventsController.OnBulkDepositRockEvent += BulkDepositRockCallback;
    }

    void PlayerGetCoin(int amount, Vector3 pos)
    {
        if(GameHelper.IsAnimalPrize)
        {
            return;
        }
        // Coin amounts use the Rock type, so they take the canvas path in ShowText at the given
        // position.
        ShowText($"{amount}<sprite=1>", pos, 1f, FloatingTextType.Rock);
    }

    private void OnDisable()
    {
        EventsController.OnPlayerGetCoinEvent -= PlayerGetCoin;
        EventsController.OnPlayerDamageDealEvent -= PlayerDamageDealCallback;
        EventsController.OnBulkDepositRockEvent -= BulkDepositRockCallback;
    }

    private void PlayerDamageDealCallback(int amount, Vector3 pos)
    {
        ShowText($"<sprite=3>{amount}", pos, 1f, FloatingTextType.None);
    }

    private void BulkDepositRockCallback(int amount)
    {
        if (GameHelper.IsAnimalPrize)
        {
            return;
        }
        StartCoroutine(DelayShowText($"<sprite=1>{amount}"));
        IEnumerator DelayShowText(string text)
        {
            yield return new WaitForSeconds(0.1f);
            // Parented to the first Canvas that FindObjectOfType returns; deposit text always
            // starts at screen position (170, 40) and rises to (170, 50).
            GameObject temp = Instantiate(floatingText, FindObjectOfType<Canvas>().transform).gameObject;
            temp.transform.position = new Vector3(170,40,0);
            TMP_Text tmp = temp.GetComponentInChildren<TMP_Text>();
            tmp.text = text;
            temp.transform.localScale = Vector3.up * 2f;

            tmp.gameObject.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
            // Timeline: a 0.2 s pop-in to full scale, a hold until 0.8 s, then a 0.5 s move and
            // fade; the fade's completion destroys the object about 1.3 s after it spawns.
            tmp.transform.DOMove(new Vector3(170, 50, 0), 0.5f).SetDelay(.8f);
            tmp.DOFade(0, .5f).SetDelay(.8f).OnComplete(() => { Destroy(temp.gameObject); });
        }
    }

    private void ShowText(string msg, Vector3 pos,float endScale = 1f, FloatingTextType floatingTextType = FloatingTextType.None)
    {
        StartCoroutine(DelayShowText(msg, pos, endScale, floatingTextType));

        IEnumerator DelayShowText(string msg, Vector3 pos, float endScale = 1f, FloatingTextType floatingTextType = FloatingTextType.None)
        {
            yield return new WaitForSeconds(0.1f);
            if (floatingTextType == FloatingTextType.Rock)
            {
                GameObject temp = Instantiate(floatingText, FindObjectOfType<Canvas>().transform).gameObject;
                temp.transform.position = pos;
                TMP_Text tmp = temp.GetComponentInChildren<TMP_Text>();
                tmp.text = msg;
                temp.transform.localScale = Vector3.up * 2f;

                tmp.gameObject.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
                tmp.transform.DOMove(new Vector3(170, 50, 0), 0.5f).SetDelay(.8f);
                tmp.DOFade(0, .5f).SetDelay(.8f).OnComplete(() => { Destroy(temp.gameObject); });
            }
            else
            {
                // Removed after the 1.3 s that the rock text stays (0.8 s hold, 0.5 s fade).
                GameObject textObject = Instantiate(floatingText.gameObject, pos, Quaternion.identity);
                // This path reads TextMeshPro from the prefab root, so the prefab needs that
                // component on the root and not only on a child.
                textObject.GetComponent<TextMeshPro>().text = msg;
                Destroy(textObject, 1.3f);
            }
        }
    }
}
