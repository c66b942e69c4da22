using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the units that enemy bows, ballistas and pyromancers aim at.
/// </summary>
public class NPCManager : MonoBehaviour
{
	public static NPCManager Instance;

	public List<NPCController> npcs = new List<NPCController>();

	private void Awake()
	{
		Instance = this;
	}

	public List<NPCController> get()
	{
		return npcs;
	}
}
