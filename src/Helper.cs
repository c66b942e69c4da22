/*
 * Static utilities: cached wait objects keyed by exact delay, coroutine delays that run a callback
 * on a host MonoBehaviour, compact number formatting, in-place shuffles and linear remapping. Wait
 * and WaitRealTime draw their yield objects from the caches, so repeated delays reuse one
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Random = System.Random;

public class Helper : MonoBehaviour
{
    static Dictionary<float, WaitForSeconds> WaitTimes = new Dictionary<float, WaitForSeconds>();
    static Dictionary<float, WaitForSecondsRealtime> WaitRealTimes = new Dictionary<float, WaitForSecondsRealtime>();

    public static WaitForSeconds GetWaitForSeconds(float delay)
    {
        // Each distinct float delay adds a permanent entry, and nothing here removes entries.
        if (!WaitTimes.ContainsKey(delay))
            WaitTimes[delay] = new WaitForSeconds(delay);
        return WaitTimes[delay];
    }

    public static WaitForSecondsRealtime GetWaitForSecondsRealtime(float delay)
    {
        if (!WaitRealTimes.ContainsKey(delay))
            WaitRealTimes[delay] = new WaitForSecondsRealtime(delay);
        return WaitRealTimes[delay];
    }

    public static Coroutine Wait(MonoBehaviour go, float delay, Action callback)
    {
        // The coroutine runs on go, so disabling or destroying go stops it before callback runs.
        return go.StartCoroutine(WaitCall(delay, callback));
    }

    static IEnumerator WaitCall(float delay, Action callback)
    {
        yield return Helper.GetWaitForSeconds(delay);
        callback();
    }

    public static Coroutine WaitRealTime(MonoBehaviour go, float delay, Action callback)
    {
        return go.StartCoroutine(WaitCallRealtime(delay, callback));
    }

    static IEnumerator WaitCallRealtime(float delay, Action callback)
    {
        yield return GetWaitForSecondsRealtime(delay);
        callback();
    }

    public static string FormatNumber(long num)
    {
        // For example, 123456789 gives 123.5M, 2500000 gives 2.5M, 150000 gives 150k, 12340 gives
        // 12.34k and 9999 gives 9,999. Negative numbers fall through to the last format, and
        // separators follow the current culture.
        if (num >= 100000000)
            return (num / 1000000D).ToString("0.#M");
        if (num >= 1000000)
            return (num / 1000000D).ToString("0.##M");
        if (num >= 100000)
            return (num / 1000D).ToString("0.#k");
        if (num >= 10000)
            return (num / 1000D).ToString("0.##k");

        return num.ToString("#,0");
    }

    #region Array Extensions
    //Array reshuffle starting from specific index
    public static void Reshuffle<T>(T[] lists, int startFrom = 0)
    {
        var rng = new Random();
        // values is the same array, so the shuffle changes the caller's array in place.
        var values = lists;

        var listLength = lists.Length;
        var startindex = startFrom <= 0 ? 0 : startFrom;


        // The upper bound of Next is exclusive, so an item may swap with itself, and positions
        // before startFrom stay fixed.
        for (int i = startindex; i < listLength; i++)
        {
            // Get an index of a random item deriving from the current item index
            var randomIndex = rng.Next(i, listLength);
            var temp = values[randomIndex];
            values[randomIndex] = values[i];
            values[i] = temp;
        }
    }

    //List reshuffle starting from specific index
    public static void Reshuffle<T>(List<T> lists, int startFrom = 0)
    {
        var rng = new Random();
        var values = lists;

        var listLength = lists.Count;
        var startindex = startFrom <= 0 ? 0 : startFrom;


        // This is the same in-place pass as the array overload, applied to the caller's List.
        for (int i = startindex; i < listLength; i++)
        {
            // Get an index of a random item deriving from the current item index
            var randomIndex = rng.Next(i, listLength);
            var temp = values[randomIndex];
            values[randomIndex] = values[i];
            values[i] = temp;
        }
    }
    #endregion

    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        // Remap(5, 0, 10, 100, 200) gives 150. Values outside from1 to to1 extrapolate, and equal
        // from1 and to1 divide by zero.
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
