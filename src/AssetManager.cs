using UnityEngine;

public class AssetManager : MonoBehaviour
{
    public static AssetManager _Current;

    public BuildingUpgradeAsset townHall;
    public BuildingUpgradeAsset watchTower;
    /// <summary>
    /// Entry 0 colours an affordable price, entry 1 an unaffordable one.
    /// </summary>
    public Color[] coinCost;
    public HeroSpec[] heroSpecs;

    private void Awake()
    {
        _Current = this;
    }
}
