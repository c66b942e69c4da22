/*
 * Projectile with Inspector settings for collision destruction and the tag and layer it attacks,
 * plus hidden runtime fields.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
	}

	public bool destroyOnCollision;

	public string attackTag;

	public string attackLayer;

	private BoxCollider boxCollider;

	[HideInInspector]
	public bool isElite;

	/// <summary>
	/// Set from code, not the Inspector.
	/// </summary>
	[HideInInspector]
	public Transform source;
}
