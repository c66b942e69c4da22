using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the objects that NotchOffset moves clear of the screen notch.
/// </summary>
public class NotchOffsetManager : MonoBehaviour
{
    public static NotchOffsetManager Instance;
    public List<NotchOffsetItem> objectsList;

    private void Awake()
    {
        Instance = this;
    }
}
