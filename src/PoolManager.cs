using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps copies of prefabs; a copy is free again once it is deactivated.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;
    private readonly Dictionary<Component, List<GameObject>> pools = new Dictionary<Component, List<GameObject>>();

    private void Awake()
    {
        Instance = this;
    }

    public GameObject ReturnObject(Component prefab)
    {
        if (!pools.TryGetValue(prefab, out var pool))
            pools[prefab] = pool = new List<GameObject>();

        foreach (var pooled in pool)
        {
            if (!pooled.activeSelf)
                return pooled;
        }

        var copy = Instantiate(prefab.gameObject);
        pool.Add(copy);
        return copy;
    }
}
