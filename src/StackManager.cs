/*
 * Holds the player base count for other scripts through the last instance to wake.
 */
using UnityEngine;

public class StackManager : MonoBehaviour
{
    public static StackManager Instance;

    public int playerBaseCount;

    private void Awake()
    {
        Instance = this;
    }
}
