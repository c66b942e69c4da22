using UnityEngine;

/// <summary>
/// A place where the player buys something; the not-enough-cash event names it.
/// </summary>
public class BuyArea : MonoBehaviour
{
}
