using System;
using UnityEngine;

public class LoaderService : MonoBehaviour
{
	private void Awake()
	{
	}

	public void Show()
	{
	}

	public void Hide()
	{
	}

	private void Update()
	{
	}

	public static LoaderService Instance;

	public GameObject loader;

	/// <summary>
	/// DateTime is a value type, so this field is never null.
	/// </summary>
	public DateTime lastTimeOpened;

	private bool isOpen;
}
