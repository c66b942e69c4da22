using System;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Raised when the player switches lane.
    /// </summary>
    public static event Action OnSwitchLane;
}
