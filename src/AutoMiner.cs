/*
 * Moves bricks from a store area into a trolley, keeps a saved count of them up to a capacity, and
 * hands the trolley's bricks to a passing train. Update checks the store every frame: each active
 * store brick is switched off, counted and saved to PlayerPrefs, and a DOTween sequence carries
 * the matching trolley slot brick from that spot into its slot. Once the trolley is full, store
 * bricks are still used up, but only through a jump animation, and the count does not rise. A
 * trigger tagged Train detaches the shown trolley bricks, sends them off, and resets the count and
 * the saved value to zero. The saved count comes back after GameLoader finishes loading.
 */
using System;
using TMPro;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AutoMiner : MonoBehaviour
{
    /// <summary>
    /// One PlayerPrefs key holds the saved trolley count. Update raises it, unloading clears it,
    /// and loading reads it back.
    /// </summary>
    const string AutoMinerBrickKey = "AutoMinerBrick";

    [SerializeField]
    private Transform trolley = null;
    [SerializeField]
    private Transform trolleyBricksRoot = null;
    [SerializeField]
    private Transform trolleyBrickSendPoint = null;
    [SerializeField]
    private Transform storeBricksRoot = null;
    [SerializeField]
    private TMP_Text brickCountText = null;

    public int autoMinerCapacity = 0;
    [Tooltip("Second")]
    public int brickCreateRate = 0;

    private Vector3[] trolleyBrickPos = null;
    /// <summary>
    /// The saved count as it was before this brick was added. It sets how high the store brick is
    /// stacked when it is reset.
    /// </summary>
    private int brickId = 0;
    private int currentBrickCount = 0;
    float delay = 0;
    Sequence seq = null;

    /// <summary>
    /// Lets the train unload only when bricks have arrived since the last unload, so a train
    /// staying in the trigger does not unload twice.
    /// </summary>
    bool enableCollision = false;

    /// <summary>
    /// Records each trolley slot's local position while the slot bricks are still in their placed
    /// spots, then hides them; the trolley is drawn by showing these slot bricks one by one as the
    /// count rises.
    /// </summary>
    private void Awake()
    {
        int childCount = trolleyBricksRoot.childCount;
        trolleyBrickPos = new Vector3[childCount];
        for (int i = 0; i < childCount; i++)
        {
            trolleyBrickPos[i] = (trolleyBricksRoot.GetChild(i).localPosition);
        }
        foreach (Transform child in trolleyBricksRoot)
        {
            child.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled miner does not react to
        // level-ups.
        EventsController.OnMinerLevelUpEvent += AutoMinerLevelUP;

    }

    private void OnDisable()
    {
        EventsController.OnMinerLevelUpEvent -= AutoMinerLevelUP;
    }

    void AutoMinerLevelUP()
    {
        GetComponentInChildren<AutoMinerFX>().PlayDump();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each slot move rotates for delay/2, lifts for delay/2 and slides for delay. With a rate
        // of 3 this gives delay 1, so one brick takes 2 seconds.
        delay = brickCreateRate / 3f;

        StartCoroutine(MakeTrolleyEmpty());
        // The saved brick count replaces the in-memory count once loading finishes, so the trolley
        // resumes where it stopped: its slot bricks show and the train can unload them.
        GameLoader.Instance.OnLoadComplete += (() =>
        {
            currentBrickCount = PlayerPrefs.GetInt(AutoMinerBrickKey, 0);
            enableCollision = true;
            for (int i = 0; i < Mathf.Min(currentBrickCount, trolleyBricksRoot.childCount); i++)
                trolleyBricksRoot.GetChild(i).gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Only writes the counter label once and ends a frame later; it does not clear any bricks.
    /// </summary>
    IEnumerator MakeTrolleyEmpty()
    {
        brickCountText.text = currentBrickCount.ToString() + " / " + autoMinerCapacity.ToString();
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        // Fullness is decided once, before the loop, so every brick found in the same frame takes
        // the same branch.
        bool isFull = currentBrickCount >= autoMinerCapacity;

        brickCountText.text = currentBrickCount.ToString() + " / " + autoMinerCapacity.ToString();

        // A new sequence is made every frame. Steps added in one frame play one after another, so
        // bricks that arrive together move in turn.
        seq = DOTween.Sequence();
        if (!isFull)
        {
            for (int i = 0; i < storeBricksRoot.childCount; i++)
            {
                // i is copied because the callbacks below run later, and they need this
                // iteration's value rather than the loop's final one.
                int index = i;
                GameObject brick = storeBricksRoot.GetChild(i).gameObject;
                if (brick.activeInHierarchy)
                {
                    // Switched off at once, so a brick waiting behind another's move is counted once.
                    brick.SetActive(false);
                    HapticManager.Medium();
                    // brickId keeps the saved count from before the increment; for example, 2 here
                    // puts the store brick at y = 0.137 × 3 = 0.411.
                    brickId = PlayerPrefs.GetInt(AutoMinerBrickKey, 0);
                    PlayerPrefs.SetInt(AutoMinerBrickKey, brickId + 1);
                    currentBrickCount++;
                    enableCollision = true;
                    // Only the first childCount bricks have a slot to animate. Past that the count
                    // still rises, but nothing is shown.
                    if (currentBrickCount <= trolleyBricksRoot.childCount)
                    {
                        // The slot index is the new count minus one, so the third brick fills slot
                        // 2.
                        int id = currentBrickCount - 1;
                        GameObject newBrick = trolleyBricksRoot.GetChild(id).gameObject;
                        seq.AppendCallback(() => {
                            trolleyBricksRoot.GetChild(id).position = storeBricksRoot.GetChild(index).position;
                            newBrick.SetActive(true);
                        });
                        seq.Append(trolleyBricksRoot.GetChild(id).DOBlendableRotateBy(new Vector3(-90, 0, 0), delay / 2))
                           .Append(trolleyBricksRoot.GetChild(id).DOLocalMove(trolleyBricksRoot.GetChild(id).localPosition + new Vector3(0, 1, 0f), delay / 2))
                           .Append(trolleyBricksRoot.GetChild(id).DOLocalMove(trolleyBrickPos[currentBrickCount - 1], delay));
                        // After landing, the slot brick's rotation is cleared and its scale set,
                        // and the hidden store brick is put back in its stacked spot so it can
                        // appear again.
                        seq.AppendCallback(() =>
                        {
                            trolleyBricksRoot.GetChild(id).localEulerAngles = Vector3.zero;
                            trolleyBricksRoot.GetChild(id).localScale = new Vector3(135, 135, 135);
                            brick.transform.localPosition = new Vector3(0, 0.137f * (brickId + 1), 0);
                            brick.transform.localScale = Vector3.one;
                            brick.transform.localEulerAngles = Vector3.zero;
                        });
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < storeBricksRoot.childCount; i++)
            {
                GameObject brick = storeBricksRoot.GetChild(i).gameObject;
                if (brick.activeInHierarchy)
                {
                    // When full, active store bricks still get consumed: the store brick is switched
                    // off at once, and a single send-point brick jumps to the first trolley slot and
                    // is hidden again.
                    brick.SetActive(false);
                    trolleyBrickSendPoint.GetChild(0).position = storeBricksRoot.GetChild(i).position;
                    trolleyBrickSendPoint.GetChild(0).gameObject.SetActive(true);

                    // The send point's first child is the only brick that flies: a jump of power
                    // 5, one bounce, lasting 1 second. When it lands, slot 0 is shown.
                    seq.Append(trolleyBrickSendPoint.GetChild(0).DOJump(trolleyBricksRoot.GetChild(0).position, 5, 1, 1));
                    seq.AppendCallback(() =>
                    {
                        trolleyBrickSendPoint.GetChild(0).position = Vector3.zero;
                        trolleyBrickSendPoint.GetChild(0).gameObject.SetActive(false);
                        trolleyBricksRoot.GetChild(0).gameObject.SetActive(true);
                    });
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (enableCollision && other.CompareTag("Train") && currentBrickCount > 0)
        {
            enableCollision = false;
            // GetComponentsInChildren skips inactive objects by default, so only the slot bricks
            // being shown are unloaded. The list is reversed so the last slot filled leaves first.
            List<AutoMinerBrick> autoMinerBricks = trolleyBricksRoot.gameObject.GetComponentsInChildren<AutoMinerBrick>().ToList();
            if (autoMinerBricks.Count > 0)
            {
                autoMinerBricks.Reverse();
                EventManager.TriggerEvent(Constants.RalterelEvent.BrickSFX);
                for (int i = 0; i < autoMinerBricks.Count; i++)
                {
                    // Each brick is detached so that its move is not affected by the trolley.
                    // Bricks at even indexes pass true to MoveToShip, and odd ones use the
                    // default.
                    autoMinerBricks[i].transform.parent = null;
                    autoMinerBricks[i].MoveTo(trolleyBrickSendPoint.position);
                    if (i % 2 == 0)
                        autoMinerBricks[i].MoveToShip(true);
                    else
                        autoMinerBricks[i].MoveToShip();
                }
                // The count and the saved value are cleared only when at least one brick was
                // actually sent.
                currentBrickCount = 0;
                PlayerPrefs.SetInt(AutoMinerBrickKey, 0);
            }
        }
    }
}
