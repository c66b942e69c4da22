using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hammer bar: its fill and the chest score it has reached.
/// </summary>
public class Vollhammer : MonoBehaviour
{
    public static Vollhammer Instance;
    public Image vollhammer;
    public int chestScore;

    private void Awake()
    {
        Instance = this;
    }
}
