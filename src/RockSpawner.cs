/*
 * Places rock prefabs after a short delay and bursts their pieces outward. SpawnRock starts a
 * coroutine on this component that waits 0.6 s, instantiates the prefab, then gives each piece
 * under its first child a Rigidbody and an impulse. Awake sets the static Instance, so the last
 * spawner to wake is the one used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockSpawner : MonoBehaviour
{
	public static RockSpawner Instance;
	public GameObject prefab;

	private void Awake()
	{
		Instance = this;
	}

	public void SpawnRock(Vector3 pos, Quaternion rot)
	{
		StartCoroutine(SpawnWithDelay(pos, rot));
	}

	private IEnumerator SpawnWithDelay(Vector3 pos, Quaternion rot)
	{
		// WaitForSeconds uses scaled time, and the spawn is lost if this component's object is
		// disabled during the wait.
		yield return new WaitForSeconds(.6f);
		var go = Instantiate(prefab, pos, rot);

		foreach (Transform child in go.transform.GetChild(0))
		{
			var position = child.transform.position;
			// Pieces burst outward from the new rock's position with a velocity change of 200
			// units per second, plus 200 upward.
			var force = (position - go.transform.position).normalized * 200;
			force += new Vector3(0, 200, 0);

			var rb = child.gameObject.AddComponent<Rigidbody>();
			rb.useGravity = true;
			rb.AddForceAtPosition(force, position, ForceMode.VelocityChange);
			// Each piece must carry a MeshCollider, or this line throws.
			child.GetComponent<MeshCollider>().enabled = true;
		}
	}
}
