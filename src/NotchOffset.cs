using UnityEngine;

public partial class NotchOffset : MonoBehaviour
{
    private void Awake()
    {
        // Starts from zero. Only the first list entry whose name matches applies, and with no
        // manager the object stays at zero.
        transform.localPosition = new Vector3(0, 0, 0);

        if (NotchOffsetManager.Instance == null) return;

        foreach (var item in NotchOffsetManager.Instance.objectsList)
        {
            if (gameObject.name == item.objectName)
            {
                if (item.isSides) DoitSides();
                else Doit();
                break;
            }
        }
    }

    /// <summary>
    /// Moves the object down by the notch, the screen height above the safe area.
    /// </summary>
    void Doit()
    {
        transform.localPosition = new Vector3(0, Screen.safeArea.yMax - Screen.height, 0);
    }

    /// <summary>
    /// Moves the object in from the side by the notch, the screen width left of the safe area.
    /// </summary>
    void DoitSides()
    {
        transform.localPosition = new Vector3(Screen.safeArea.xMin, 0, 0);
    }
}
