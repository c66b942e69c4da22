/*
 * A component whose Awake runs before default-order scripts, at execution order -100.
 */
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class LoadMainScene : MonoBehaviour
{
    void Awake()
    {
    }

    private void Start()
    {
    }
}
