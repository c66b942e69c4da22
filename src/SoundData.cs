using System;
using UnityEngine;

/// <summary>
/// A sound effect: the prefab that carries its audio source.
/// </summary>
[Serializable]
public class SoundData
{
	public GameObject prefab;
}
