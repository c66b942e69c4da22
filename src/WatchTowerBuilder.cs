/*
 * Declares inspector-assigned tower particles, top transform, brick root and cannon, plus private
 * controller, player and brick-index state; none of its methods run any code.
 */
using UnityEngine;

public class WatchTowerBuilder : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem towerParticle;

	[SerializeField]
	private Transform top;

	[SerializeField]
	private Transform towerBrickRoot;

	[SerializeField]
	private GameObject canon;

	private BaseController baseController;

	private Transform playerTarget;

	private int brickIndex;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Accepts a base index but performs no action with it.
	/// </summary>
	private void BaseCreateEvent(int baseIndex)
	{
	}

	private void OnDisable()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}

	private void StartUpgrade()
	{
	}
}
