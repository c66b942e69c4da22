using UnityEngine;

public class Socket : MonoBehaviour
{
	public static Socket Instance;

	/// <summary>
	/// Highest stage reached, saved in PlayerPrefs.
	/// </summary>
	public int MaxStageLevel
	{
		get
		{
			return PlayerPrefs.GetInt("MaxStageLevel", 0);
		}
		set
		{
			PlayerPrefs.SetInt("MaxStageLevel", value);
		}
	}

	private void Awake()
	{
		Instance = this;
	}
}
