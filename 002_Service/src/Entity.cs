using System;
using UnityEngine;

public class Entity : MonoBehaviour
{
    /// <summary>
    /// Raised when any entity takes damage.
    /// </summary>
    public static event Action OnEntityDamaged;
}
