/*
 * A ScriptableObject asset that holds a serialized list of integers.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class ListData : ScriptableObject
{
    [SerializeField] private List<int> data;

    public int GetValue(int index)
    {
        return 0;
    }
}
