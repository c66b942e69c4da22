using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loading completes one frame after the scene starts, once every Start has run and subscribed.
/// </summary>
public class GameLoader : MonoBehaviour
{
	public static GameLoader Instance;

	public event Action OnLoadComplete;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		StartCoroutine(Load());
	}

	private IEnumerator Load()
	{
		yield return null;
		OnLoadComplete?.Invoke();
	}
}
