using TMPro;
using UnityEngine;

public class UIHealth : MonoBehaviour
{
    [SerializeField] private SpriteRenderer mask;
    [SerializeField] private SpriteRenderer fill;
    [SerializeField] private TMP_Text healthText;
    [SerializeField] private bool autoFade;
    /// <summary>
    /// Set by SetHealth(ALife); without it LateUpdate and OnHealthChange read the values given to
    /// SetHealth(health, maxHealth) or Initialize.
    /// </summary>
    private ALife life;
    private float health, maxHealth;

    private float Health => life != null ? life.Health : health;
    private float MaxHealth => life != null ? life.MaxHealth : maxHealth;

    private void Awake()
    {
    }

    private void Start()
    {
        if (autoFade)
        {
            HideUI(false);
        }
    }

    private void OnEnable()
    {
        if (autoFade)
        {
            EventManager.AddListener(GameEvent.OnHealthChange, OnHealthChange);
            Player.OnSwitchLane += OnHealthChange;
        }
    }

    private void OnDisable()
    {
        if (autoFade)
        {
            EventManager.RemoveListener(GameEvent.OnHealthChange, OnHealthChange);
            Player.OnSwitchLane -= OnHealthChange;
        }
    }

    private void OnHealthChange()
    {
        switch (Health)
        {
            case 0:
                SetUI(false);
                break;
            // The bar is shown again only at exactly 5 or 17 remaining health, and hidden at 0.
            case 5 or 17:
                SetUI(true);
                break;
        }
    }

    private void OnDestroy()
    {
    }

    public void HideUI(bool enable)
    {
        if (autoFade)
        {
            SetUI(enable);
        }

        if (!autoFade)
        {
            enabled = enable;
        }
    }

    private void SetUI(bool enable)
    {
        // Writes to this bar's own copies of the materials, so other bars keep their visibility.
        var mMask = mask.material;
        var mFill = fill.material;
        mMask.SetFloat("_Visible", enable ? 1 : 0);
        mFill.SetFloat("_Visible", enable ? 1 : 0);
        healthText.enabled = enable;
    }

    public void SetHealth(ALife _life)
    {
        life = _life;
    }

    public void SetHealth(float health, float maxHealth)
    {
        this.health = health;
        this.maxHealth = maxHealth;
    }

    /// <summary>
    /// Starts the bar full at maxHealth.
    /// </summary>
    public void Initialize(int maxHealth)
    {
        SetHealth(maxHealth, maxHealth);
    }

    /// <summary>
    /// Sizes the fill behind the bar to the given health, on the bar's 4.2 to 24 scale.
    /// </summary>
    public void SetBarFillEffect(float health)
    {
        fill.size = new Vector2(BarWidth(health, MaxHealth), fill.size.y);
    }

    private static float BarWidth(float health, float maxHealth)
    {
        return Mathf.Clamp(health / maxHealth, 0, 1) * (24.0f - 4.2f) + 4.2f;
    }

    private void LateUpdate()
    {
        var maxHealth = MaxHealth;
        var remaindHealth = Health;
        // Maps the health fraction onto a width from 4.2 to 24; for example 50 of 100 gives 0.5 *
        // 19.8 + 4.2 = 14.1.
        var width = BarWidth(remaindHealth, maxHealth);
        mask.size = new Vector2((float)System.Math.Round(width, 3), mask.size.y);
        healthText.text = $"{remaindHealth} / {maxHealth}";
        // The left margin grows as the bar shrinks; at width 14.1 it is 4 + 24 * (1 - 14.1 / 24) =
        // 13.9.
        healthText.margin = new Vector4(4 + 24 * (1 - width / 24), 2, -2, 4);
    }
}
