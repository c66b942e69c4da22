/*
 * Shows a spawn countdown for one NPC type. A matching OnSoldierSpawnStart event grows the first
 * child from zero to full scale while a counter shows the whole seconds left. A matching barrack
 * update clears spawnTime.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class RadialTimerUI : MonoBehaviour
{
    [SerializeField] private BaseType _baseType;
    [SerializeField] private NPCType _npcType;
    [SerializeField] private SpriteRenderer fillImage;
    [SerializeField] private SpriteRenderer bgImage;
    [SerializeField] private TMP_Text counterText;
    [HideInInspector] public float spawnTime;

    private Renderer _renderer;
    private MaterialPropertyBlock _propBlock;


    private void Awake()
    {
    }

    private void OnEnable()
    {
        EventsController.OnSoldierSpawnStart += StartSpawning;
        EventsController.OnBarrackUpdateEvent += BarrackUpdateEvent;
    }

    private void OnDisable()
    {
        EventsController.OnSoldierSpawnStart -= StartSpawning;
        EventsController.OnBarrackUpdateEvent -= BarrackUpdateEvent;
    }

    /// <summary>
    /// A barrack update of this timer's type leaves no spawn pending.
    /// </summary>
    private void BarrackUpdateEvent(NPCType npcType)
    {
        if (npcType == _npcType)
            spawnTime = 0;
    }

    private void StartSpawning(NPCType npcType, float duration)
    {
        if (npcType != _npcType)
            return;
        float animationDuration = duration;
        // When no spawn is pending, the fill runs in half the time: duration 10 with spawnTime 0
        // fills over 5 s, while spawnTime still becomes now + 10.
        bool isSpawnTimeSet = spawnTime <= 0;
        if (isSpawnTimeSet)
            animationDuration /= 2;
        StartCoroutine(FillAnimation(animationDuration));
        this.spawnTime = duration + Time.time;
    }

    private IEnumerator FillAnimation(float duration)
    {
        float timeElapsed = 0;
        while (timeElapsed < duration)
        {
            transform.GetChild(0).localScale = Vector3.Lerp(new Vector3(0f, 0f), new Vector3(1f, 1f), timeElapsed / duration);

            // The cast truncates toward zero, so 4.7 s left shows 4; after the loop, scale is set
            // to 1 and the counter to 0 because the last frame stops short of the full duration.
            counterText.text = $"{(int)(duration - timeElapsed)}";
            yield return null;
            timeElapsed += Time.deltaTime;
        }
        
        transform.GetChild(0).localScale = new Vector3(1f, 1f);
        counterText.text = "0";
    }
}
