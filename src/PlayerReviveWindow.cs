using UnityEngine;

/// <summary>
/// Shown when the player dies; when its countdown runs out it closes and the player revives.
/// </summary>
public class PlayerReviveWindow : MonoBehaviour
{
	public static PlayerReviveWindow window;

	[SerializeField] private GameObject panel;
	[SerializeField] private float reviveTime = 5f;

	private float timeLeft;

	private void Awake()
	{
		window = this;
	}

	public void open()
	{
		panel.SetActive(true);
	}

	public void reset()
	{
		timeLeft = reviveTime;
	}

	private void Update()
	{
		if (!panel.activeSelf)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			panel.SetActive(false);
			EventsController.RaisePlayerReviveEvent();
		}
	}
}
