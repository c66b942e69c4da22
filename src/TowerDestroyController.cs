using System;
using UnityEngine;

/// <summary>
/// Sits on the player town hall and announces its fall once, when its life dies; a revive arms it
/// again.
/// </summary>
public class TowerDestroyController : MonoBehaviour
{
	public static event Action PlayerTownhallDestroyEvent;

	private ALife life;

	private bool destroyed;

	private void Awake()
	{
		this.life = base.GetComponent<ALife>();
	}

	private void Update()
	{
		if (this.life.isDead == this.destroyed)
			return;
		this.destroyed = this.life.isDead;
		if (this.destroyed)
			PlayerTownhallDestroyEvent?.Invoke();
	}
}
