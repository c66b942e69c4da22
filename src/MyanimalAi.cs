using UnityEngine;

/// <summary>
/// An animal that stays trapped until it is activated.
/// </summary>
public class MyanimalAi : MonoBehaviour
{
    public bool isActive;

    public void Activate()
    {
        isActive = true;
    }
}
