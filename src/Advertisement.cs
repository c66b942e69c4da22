using UnityEngine;

/// <summary>
/// A/B flags of the ad placements and the consent state the ad buttons read.
/// </summary>
public class Advertisement : MonoBehaviour
{
    public static Advertisement _Current;
    public static MaxSdkBase.ConsentFlowUserGeography ConsentStatus;

    public string TapRewardAB;
    public string BaseRewardAB;

    private void Awake()
    {
        _Current = this;
    }
}
