/*
 * Throws fire particles from an NPC at its current target and applies damage when each one lands.
 * ThrowStartCallback hands PyroAttackCallback to a repeater with 0.2 and 4. Each call spawns a
 * particle at the launch point or the hand ball and tweens it along a curved path in 0.25 seconds.
 * When the path completes, it spawns an explosion and damages the player or enemy base object,
 * chosen by the thrower's side.
 */
using System;
using Dorrivex.Utility;
using DG.Tweening;
using UnityEngine;

public class PyroAttack : MonoBehaviour
{
	private void Awake()
	{
		this.npcWC = base.GetComponentInParent<NPCWeaponController>();
	}

	public void ThrowStartCallback()
	{
		Clock.SeExt.MakeRepeater(this, 0.2f, new Action(this.PyroAttackCallback), 4, true);
	}

	public void PyroAttackCallback()
	{
		if (this.npcWC == null)
		{
			return;
		}
		NPCController enemyTarget = this.npcWC.GetComponent<NPCController>().currentTarget;
		if (enemyTarget == null)
		{
			return;
		}
		ALife life = this.npcWC.GetComponent<NPCController>().life;
		Transform origin;
		// Attack type XyzMove throws from launchPoint; any other type throws from the hand ball.
		if (this.npcWC.GetComponent<NPCController>().life.AttackType == ALife.TrowAttackType.XyzMove)
		{
			origin = this.launchPoint;
		}
		else
		{
			origin = this.handBall.transform;
		}
		Vector3 position = origin.position;
		// The particle is instantiated without a parent, so the local path points below are world
		// positions.
		GameObject particle = global::UnityEngine.Object.Instantiate<GameObject>(this.pyroPrefab, position, origin.rotation);
		particle.SetActive(true);
		GameObject go = this.npcWC.isPlayer ? Globals.playerController.gameObject : Globals.enemyBaseController.gameObject;
		this.dirTarget = position - origin.position;
		Vector3 endPos = enemyTarget.transform.position + new Vector3(0f, 1f, 0f);
		// The last point stops 10% short of the aim point on the line from the third point: an aim
		// point of (0,1,10) and a third point of (0,1.5,0) give (0,1.05,9).
		particle.transform.DOLocalPath(new Vector3[]
		{
			position,
			position - origin.forward * 1.5f + new Vector3(0f, 0.7f, 0f),
			position - origin.forward * 3f + new Vector3(0f, 1.5f, 0f),
			endPos + (position - origin.forward * 3f - endPos) * 0.1f
		}, 0.25f, PathType.CatmullRom, PathMode.Full3D, 10, null).onComplete += delegate()
		{
			GameObject explosionCopy = global::UnityEngine.Object.Instantiate<GameObject>(this.explosion.gameObject, particle.transform.position, particle.transform.rotation);
			explosionCopy.SetActive(true);
			explosionCopy.GetComponent<ParticleSystem>().Play();
			NPCController umWarrior = null;
			// This is checked again inside the completion callback because the thrower can be
			// destroyed during the flight, and a destroyed Unity object compares equal to null.
			if (this.npcWC != null)
			{
				umWarrior = this.npcWC.GetComponent<NPCController>();
			}
			if (go.GetComponent<NPCController>() != null && !go.GetComponent<NPCController>().poolable)
			{
				WeaponProperty weaponProperty;
				if (this.npcWC != null)
				{
					weaponProperty = this.npcWC.GetComponent<NPCController>().EquippedWeapon.Tier[this.npcWC.GetComponent<NPCController>().UpgradeLevel];
				}
				else
				{
					// Without a thrower, the weapon comes from the table. The row is log2 of
					// baseType minus 1, so a baseType of 8 gives 3 - 1 = 2, and the column is
					// npcType's offset from Warrior.
					int baseIndex = (int)Mathf.Log((float)life.baseType, 2f) - 1;
					int typeIndex = (int)(life.npcType - NPCType.Warrior);
					int level = life.level;
					weaponProperty = DatabaseManager.WeaponsWID[baseIndex, typeIndex].Tier[level];
				}
				if (go.GetComponent<NPCController>().LayerId == 18)
				{
					Debug.LogWarning("We should try to make this int a here and see whats wrong!!!");
				}
				go.GetComponent<NPCController>().GetHitByNPC(weaponProperty.baseDamage, go.transform.position, life.baseType, life.npcType, umWarrior, null);
			}
			PlayerTower tower = go.GetComponent<PlayerTower>();
			if (tower != null)
			{
				// Towers and town halls take the shared gold arrow damage instead of the weapon's
				// base damage.
				tower.Damage(PlayerTower._goldArrow.WeaponDamage, false);
			}
			PlayerTownHall townHall = go.GetComponent<PlayerTownHall>();
			if (townHall != null)
			{
				townHall.Damage(PlayerTower._goldArrow.WeaponDamage, false);
			}
			global::UnityEngine.Object.Destroy(particle);
			if (!explosionCopy.GetComponent<ParticleSystem>().isPlaying)
			{
				global::UnityEngine.Object.Destroy(explosionCopy);
			}
		};
	}

	[SerializeField]
	private GameObject pyroPrefab;

	[SerializeField]
	private GameObject handBall;

	[SerializeField]
	private Transform launchPoint;

	[SerializeField]
	private ParticleSystem explosion;

	private NPCWeaponController npcWC;

	private Vector3 dirTarget;
}
