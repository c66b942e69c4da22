/*
 * In-game UI hooks reached through the last instance to wake: callers switch the enemy timer
 * object on or off and replace the tutorial text.
 */
using TMPro;
using UnityEngine;

public class InGameUIManager : MonoBehaviour
{
	public static InGameUIManager Instance;

	public CanvasGroup hintGroup;

	[SerializeField]
	private TMP_Text tutorialText;

	[SerializeField]
	private GameObject enemyTimer;

	private void Awake()
	{
		Instance = this;
	}

	public void EnemyTimerEnable(bool enable)
	{
		this.enemyTimer.SetActive(enable);
	}

	public void SetTutorialText(string text)
	{
		this.tutorialText.text = text;
	}
}
