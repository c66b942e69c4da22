/*
 * Exposes the last-awakened instance; GetData returns the same serialized object, so callers
 * change it in place.
 */
using UnityEngine;

public class GameSaveManager : MonoBehaviour
{
	public static GameSaveManager Instance;

	[SerializeField]
	private GameSaveData data = new GameSaveData();

	private void Awake()
	{
		Instance = this;
	}

	public GameSaveData GetData()
	{
		return this.data;
	}
}
