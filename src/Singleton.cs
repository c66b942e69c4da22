/*
 * Lazily finds and caches one scene instance of T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;

	/// <summary>
	/// Inactive objects count; failed searches repeat.
	/// </summary>
	public static T Instance => instance != null ? instance : (instance = FindObjectOfType<T>(true));

	protected bool CanPlay(AudioSource audioSource)
	{
		return audioSource != null;
	}
}
