/*
 * Awake stores the component in the static Instance, and Show and Hide switch the loader
 * GameObject on and off.
 */
using System;
using UnityEngine;

public class LoaderService : MonoBehaviour
{
	private void Awake()
	{
		// A LoaderService that wakes later overwrites this, so Instance is the one that woke last.
		Instance = this;
	}

	public void Show()
	{
		loader.SetActive(true);
	}

	public void Hide()
	{
		loader.SetActive(false);
	}

	private void Update()
	{
	}

	public static LoaderService Instance;

	public GameObject loader;

	public DateTime lastTimeOpened;

	private bool isOpen;
}
