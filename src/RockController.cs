/*
 * Breaks a rock into flying pieces when an axe hits it or the player runs into it, pulls each
 * piece back after six seconds, and then spawns four new rocks around it. OnEnable gathers the
 * pieces under the first child into brokenParts and adds the rock to the shared static RockList,
 * and OnDestroy removes it. HitByAxe and CollideWithPlayer both clone each piece as a physics copy
 * pushed away from the hitter. When a copy finishes its return spin it plays the particles and is
 * destroyed, and the first copy to finish calls RockSpawner.SpawnRock four times and swaps the
 * hitter's layer. spawnDone is state shared by all pending copies and is reset by each hit.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class RockController : MonoBehaviour
{
	[SerializeField] private Material broken;

	[SerializeField] private ParticleSystem ps;

	/// <summary>
	/// Static and shared by every RockController; each enable adds this rock's transform.
	/// </summary>
	public static List<Transform> RockList = new List<Transform>();
	private List<Transform> brokenParts;
	/// <summary>
	/// Counts the direct pieces in OnEnable and is then tripled, so 4 pieces give 12.
	/// </summary>
	private int stoneCount;

	private bool spawnDone;
	/// <summary>
	/// Goes up by one for each piece HitByAxe launches and down by one when that piece's six-second
	/// timer fires.
	/// </summary>
	private int stoneBroken;

	private void OnEnable()
	{
		brokenParts = new List<Transform>();
		stoneCount = 0;

		// Requires a first child; enumerating a Transform yields only its direct children.
		foreach (Transform child in transform.GetChild(0))
		{
			brokenParts.Add(child);
			stoneCount++;
		}

		stoneCount *= 3;

		RockList.Add(transform);
	}

	private void OnDestroy()
	{
		RockList.Remove(transform);
	}

	/// <summary>
	/// The rock jumps out by direction, force high (to the target instead when one is given), then
	/// onDone runs.
	/// </summary>
	public void Initialize(Vector3 direction, float force, Transform target, Action onDone)
	{
		// With a target, the direction is ignored and the jump lands on the target's position; the
		// jump is one hop lasting 0.5 s.
		Vector3 end = target != null ? target.position : transform.position + direction;
		transform.DOJump(end, force, 1, .5f).OnComplete(() => onDone?.Invoke());
	}

	public void HitByAxe(Collider other)
	{
		// Each piece gets the broken material before any copies are made, so every copy takes that
		// material from its piece.
		List<MeshRenderer> setBrokenList = new List<MeshRenderer>();

		foreach (Transform child in brokenParts)
		{
			// Adds a MeshRenderer to each piece on its first hit; a later hit reuses it.
			var cmr = child.TryGetComponent(out MeshRenderer mr) ? mr : child.gameObject.AddComponent<MeshRenderer>();
			cmr.sharedMaterial = broken;

			setBrokenList.Add(cmr);
		}

		// Shared flag: a new hit within another hit's six-second window also reopens spawning for
		// the earlier hit's pending pieces.
		spawnDone = false;

		foreach (MeshRenderer renderer in setBrokenList)
		{
			stoneBroken++;
			// The copy is parented to its piece with identity local transform, so it starts
			// exactly on the piece with the same mesh, while the piece itself stays in place.
			var fakeBrokenStone = new GameObject("Broken");
			var brokenStoneMeshRenderer = fakeBrokenStone.AddComponent<MeshRenderer>();

			brokenStoneMeshRenderer.material = renderer.sharedMaterial;
			var fakeBrokenFilter = fakeBrokenStone.AddComponent<MeshFilter>();
			// Each piece must have a MeshFilter, or reading sharedMesh throws.
			var ownerFilter = renderer.GetComponent<MeshFilter>();
			fakeBrokenFilter.sharedMesh = ownerFilter.sharedMesh;
			fakeBrokenStone.transform.SetParent(renderer.transform);
			fakeBrokenStone.transform.localPosition = Vector3.zero;
			fakeBrokenStone.transform.localRotation = Quaternion.identity;
			fakeBrokenStone.transform.localScale = Vector3.one;
			MeshCollider meshCollider = fakeBrokenStone.AddComponent<MeshCollider>();
			// Unity requires a convex MeshCollider on a non-kinematic Rigidbody.
			meshCollider.convex = true;
			var ownerRb = fakeBrokenStone.AddComponent<Rigidbody>();
			ownerRb.isKinematic = false;
			ownerRb.useGravity = true;
			ownerRb.mass = 10;
			// The push grows with distance from the hitter: a piece 2 units from the axe gets a
			// force of 700 along that line, applied once against a mass of 10.
			ownerRb.AddForce((fakeBrokenStone.transform.position - other.transform.position) * 350, ForceMode.Force);

			// After 6 s physics stops, and the copy moves back to the rock's current position in
			// 0.4 s while spinning for 0.6 s, so the spin's completion runs last.
			DOVirtual.DelayedCall(6, () =>
			{
				stoneBroken--;
				ownerRb.isKinematic = true;
				ownerRb.useGravity = false;

				fakeBrokenStone.transform.DOMove(transform.position, .4f).OnComplete(() =>
					{
						meshCollider.enabled = false;
					})
					.SetEase(Ease.InBack);

				fakeBrokenStone.transform.DORotate(Vector3.one * 150, .6f, RotateMode.FastBeyond360)
					.OnComplete(
						() =>
						{
							// Runs once per flying piece, so with N pieces the particles play N
							// times.
							ps.Play();
							Destroy(fakeBrokenStone.gameObject);

							// The offsets are added in world axes and are not rotated with the
							// rock; each yaw is applied about world up after the rock's own
							// rotation.
							var curPos = transform.transform.position;
							var curRot = transform.transform.rotation;

							var pos1 = new Vector3(-3f, 2, -2f) + curPos;
							var pos2 = new Vector3(1, 2, -2) + curPos;
							var pos3 = new Vector3(-1, 3, 2) + curPos;
							var pos4 = new Vector3(-1, 3, -2) + curPos;

							var rot1 = Quaternion.Euler(0, -45, 0) * curRot;
							var rot2 = Quaternion.Euler(0, 90, 0) * curRot;
							var rot3 = Quaternion.Euler(0, 180, 0) * curRot;
							var rot4 = Quaternion.Euler(0, 45, 0) * curRot;

							// spawnDone makes only the first piece to return spawn the four rocks,
							// vibrate and change the collider's layer. The other pieces' callbacks
							// skip this block until the next hit resets the flag.
							if (!spawnDone)
							{
								RockSpawner.Instance.SpawnRock(pos1, rot1);
								RockSpawner.Instance.SpawnRock(pos2, rot2);
								RockSpawner.Instance.SpawnRock(pos3, rot3);
								RockSpawner.Instance.SpawnRock(pos4, rot4);
								MMVibrationManager.Vibrate();

								spawnDone = true;

								int layer = other.gameObject.layer;
								// Moves the hitter to layer 0 for 0.6 s so the player briefly
								// passes through. The captured layer is restored afterwards; a break
								// inside another's window captures 0 and leaves the restore to it.
								other.gameObject.layer = 0;

								DOVirtual.DelayedCall(.6f, () => { if (layer != 0) other.gameObject.layer = layer; });
							}
						})
					.SetEase(Ease.InBack);
			});
		}
	}

	/// <summary>
	/// Breaks the rock the same way as HitByAxe, but pushes every piece in the same direction.
	/// </summary>
	public void CollideWithPlayer(Vector3 toPos, Collider other)
	{
		List<MeshRenderer> setBrokenList = new List<MeshRenderer>();

		foreach (Transform child in brokenParts)
		{
			var cmr = child.TryGetComponent(out MeshRenderer mr) ? mr : child.gameObject.AddComponent<MeshRenderer>();
			cmr.sharedMaterial = broken;

			setBrokenList.Add(cmr);
		}

		spawnDone = false;

		foreach (MeshRenderer renderer in setBrokenList)
		{
			var fakeBrokenStone = new GameObject("Broken");
			var brokenStoneMeshRenderer = fakeBrokenStone.AddComponent<MeshRenderer>();

			brokenStoneMeshRenderer.material = renderer.sharedMaterial;
			var fakeBrokenFilter = fakeBrokenStone.AddComponent<MeshFilter>();
			var ownerFilter = renderer.GetComponent<MeshFilter>();
			fakeBrokenFilter.sharedMesh = ownerFilter.sharedMesh;
			fakeBrokenStone.transform.SetParent(renderer.transform);
			fakeBrokenStone.transform.localPosition = Vector3.zero;
			fakeBrokenStone.transform.localRotation = Quaternion.identity;
			fakeBrokenStone.transform.localScale = Vector3.one;
			MeshCollider meshCollider = fakeBrokenStone.AddComponent<MeshCollider>();
			meshCollider.convex = true;
			var ownerRb = fakeBrokenStone.AddComponent<Rigidbody>();
			ownerRb.isKinematic = false;
			ownerRb.useGravity = true;
			ownerRb.mass = 10;

			// This points from toPos toward the collider, whatever the piece's position: toPos
			// (0,0,1) with the collider at the origin gives (0,0,-350) after scaling.
			var forcePos = -(toPos - other.transform.position);

			forcePos *= 350;

			ownerRb.AddForce(forcePos, ForceMode.Force);

			// Same return sequence as HitByAxe, but stoneBroken is left unchanged.
			DOVirtual.DelayedCall(6, () =>
			{
				ownerRb.isKinematic = true;
				ownerRb.useGravity = false;

				fakeBrokenStone.transform.DOMove(transform.position, .4f).OnComplete(() =>
					{
						meshCollider.enabled = false;
					})
					.SetEase(Ease.InBack);

				fakeBrokenStone.transform.DORotate(Vector3.one * 150, .6f, RotateMode.FastBeyond360)
					.OnComplete(
						() =>
						{
							ps.Play();
							Destroy(fakeBrokenStone.gameObject);

							var curPos = transform.transform.position;
							var curRot = transform.transform.rotation;

							var pos1 = new Vector3(-3f, 2, -2f) + curPos;
							var pos2 = new Vector3(1, 2, -2) + curPos;
							var pos3 = new Vector3(-1, 3, 2) + curPos;
							var pos4 = new Vector3(-1, 3, -2) + curPos;

							var rot1 = Quaternion.Euler(0, -45, 0) * curRot;
							var rot2 = Quaternion.Euler(0, 90, 0) * curRot;
							var rot3 = Quaternion.Euler(0, 180, 0) * curRot;
							var rot4 = Quaternion.Euler(0, 45, 0) * curRot;

							if (!spawnDone)
							{
								RockSpawner.Instance.SpawnRock(pos1, rot1);
								RockSpawner.Instance.SpawnRock(pos2, rot2);
								RockSpawner.Instance.SpawnRock(pos3, rot3);
								RockSpawner.Instance.SpawnRock(pos4, rot4);
								MMVibrationManager.Vibrate();

								spawnDone = true;

								int layer = other.gameObject.layer;
								other.gameObject.layer = 0;

								DOVirtual.DelayedCall(.6f, () => { if (layer != 0) other.gameObject.layer = layer; });
							}
						})
					.SetEase(Ease.InBack);
			});
		}
	}
}
