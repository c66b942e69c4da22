/*
 * Holds the scene's last-awakened AbilityManager in Instance, plus an hasHQ flag.
 */
using UnityEngine;

public class AbilityManager : MonoBehaviour
{
    public static AbilityManager Instance;
    public bool hasHQ;

    private void Awake()
    {
        Instance = this;
    }
}
