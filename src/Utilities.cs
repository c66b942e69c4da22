using System.Collections;
using UnityEngine;

public static class Utilities
{
    /// <summary>
    /// Hands a pooled object back to its pool after the delay by deactivating it.
    /// </summary>
    public static IEnumerator PoolObjectWithDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }
}
