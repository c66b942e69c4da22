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
}
