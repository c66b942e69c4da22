/*
 * A MonoBehaviour that keeps a serialized z position, a Collider and a PlayerController, and
 * responds to Unity's Awake, Start, enable, disable and trigger-exit callbacks.
 */
using UnityEngine;
using DG.Tweening;

public class Teleporter : MonoBehaviour
{
	[SerializeField] private float zPos = 0;
	private Collider myCollider;
	private PlayerController playerController;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void SetParticle(bool active)
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void EnemyTowerFallCallback()
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}
}
