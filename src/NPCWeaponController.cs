/*
 * Aims and resolves one unit's attacks. Ranged methods pick a target point, either the nearest
 * live NPC from NPCManager or the player, then fire an animator trigger, and BowAttackCallback
 * launches an arrow at bowPos. Melee runs on colFound: SwordAttackCallback raises it near
 * targetPos, trigger exit lowers it, and entry by NinjaShape1 turns any positive count into one
 * hit. The same front collider also collects drop items.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class NPCWeaponController : MonoBehaviour
{
	[SerializeField] private GameObject arrowPrefab;
	[Space] [SerializeField] public Transform swordPoint;
	[SerializeField] public Transform shieldPoint;
	[SerializeField] public Transform spearPoint;
	[SerializeField] private Transform bowPoint;

	[SerializeField] public string attackTag;
	[SerializeField] public string attackLayer;
	public Animator animator;
	[SerializeField] public FrontCollider frontCollider;
	[HideInInspector] public Vector3 targetPos;

	private int colFound;
	private NPCController nPC;
	private NavmeshMovement navmesh;
	private Vector3 bowPos;
	[HideInInspector] public bool isElite = false;
	[HideInInspector] public bool attackOnce;
	[HideInInspector] public int maxDamage;
	[SerializeField] private bool isMount;
	[HideInInspector] public bool isPlayer;

	private void Awake()
	{
		animator = this.GetComponent<Animator>();
	}

	private void Start()
	{
		nPC = this.GetComponent<NPCController>();

		navmesh = GetComponent<NavmeshMovement>();

		frontCollider.onTriggerEnter += OnTriggerEnterFromChild;
		frontCollider.onTriggerExit += OnTriggerExitFromChild;

		// The front collider takes the opposite layer and tag of the attack settings, so
		// attackLayer Player puts it on the NPC layer and attackTag Player tags it NPC.
		frontCollider.gameObject.layer = (attackLayer == "Player")
			? LayerMask.NameToLayer("NPC")
			: LayerMask.NameToLayer("Player");
		frontCollider.gameObject.tag = (attackTag == "Player") ? "NPC" : "Player";
	}

	#region MELEE ATTACKS

	private void SwordAttackCallback()
	{
		// A swing only counts when navmesh.DistanceControl accepts targetPos with 1.
		if (!navmesh.DistanceControl(targetPos, 1)) return;
		colFound++;
	}

	#endregion

	#region BOW ATTAKC

	private void BowAttackCallback()
	{
		var arrow = Instantiate(arrowPrefab);
		// Arrow damage is 30 times lifeMultiplier against the player, and otherwise 20 times it
		// plus 5 for elites, so multiplier 2 gives 60, 40 or 45.
		arrow.GetComponent<ArrowController>().MoveTowards(bowPoint.position, bowPos, attackTag, 20,
			(attackTag == "Player")
				? 30 * GameManager.Instance.CurrentLCD.lifeMultiplier
				: 20 * GameManager.Instance.CurrentLCD.lifeMultiplier + ((isElite) ? 5 : 0));
	}

	#endregion

	private void OnTriggerEnterFromChild(Collider other)
	{
		// The DropItem is looked up on the collider's parent when one exists, and otherwise on the
		// collider itself.
		var dropItem = other.transform.parent == null
			? other.GetComponent<DropItem>()
			: other.transform.parent.GetComponent<DropItem>();
		if (dropItem)
			if ((attackTag != "NPC" && dropItem.dropType == Drop.Type.Diamond) ||
			    (attackTag != "Player" && dropItem.dropType == Drop.Type.Bronze))
			{
				DropItem drop;
				if (other.transform.parent != null)
				{
					if (other.transform.parent.TryGetComponent(out drop))
					{
						var sound = other.transform.parent.GetComponent<DropVFX>().dropSound;
						AudioManager.Instance.PlayWithData(sound, sound.prefab, other.transform.position,
							GameManager.Instance.sfxSource).SetParent(other.transform);
						other.transform.parent.DOKill();
						// Killing earlier tweens keeps punches from stacking. When the punch ends,
						// the collider is disabled, child 1 is hidden, and a Rigidbody is added if
						// missing so the item falls under gravity.
						other.transform.parent.DoPunchScale(Vector3.one * .15f).OnComplete(DestroyAndTakeGravity);
						void DestroyAndTakeGravity()
						{
							other.enabled = false;
							other.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
							var rigid = other.transform.parent.GetComponent<Rigidbody>();
							if (rigid == null)
							{
								other.transform.parent.GetChild(0).parent.gameObject.AddComponent<Rigidbody>();
								rigid = other.transform.parent.GetChild(0).parent.gameObject.GetComponent<Rigidbody>();
							}


							rigid.useGravity = true;
						}
					}
				}
				else
				{
					drop = other.GetComponent<DropItem>();
					var sound = other.GetComponent<DropVFX>().dropSound;
					AudioManager.Instance.PlayWithData(sound, sound.prefab, other.transform.position,
						GameManager.Instance.sfxSource).SetParent(other.transform);
					other.transform.DOKill();
					other.transform.DoPunchScale(Vector3.one * .15f).OnComplete(DestroyAndTakeGravity);
					void DestroyAndTakeGravity()
					{
						other.enabled = false;
						other.transform.GetChild(1).gameObject.SetActive(false);
						var rigid = other.transform.GetComponent<Rigidbody>();
						if (rigid == null)
						{
							other.gameObject.AddComponent<Rigidbody>();
							rigid = other.gameObject.GetComponent<Rigidbody>();
						}

						rigid.useGravity = true;
					}
				}
			}

		if (other.name != "NinjaShape1") return;

		// A count of 0 ignores the contact. Any higher count lands exactly one hit and resets to
		// 0, so several counted swings still land once.
		switch (colFound)
		{
			case 0:
				return;
			case 1:
				// Against the player this applies the equipped weapon's base damage at
				// UpgradeLevel; against an NPC it only disables that NPC's attacks.
				if (attackTag == "Player")
					other.GetComponent<PlayerController>().GotHit(nPC.EquippedWeapon.Tier[nPC.UpgradeLevel].baseDamage);
				else
					other.GetComponent<NPCController>().DisableAllAttack();
				colFound = 0;
				break;
			default:
				if (attackTag == "Player")
					other.GetComponent<PlayerController>().GotHit(nPC.EquippedWeapon.Tier[nPC.UpgradeLevel].baseDamage);
				else
					other.GetComponent<NPCController>().DisableAllAttack();
				colFound = 0;
				break;
		}
	}

	public void BalistaAttack(Vector3 pos)
	{
		var closestPos = Vector3.zero;

		NPCController npc = null;
		if (attackTag == "NPC")
		{
			var npCs = NPCManager.Instance.get();
			// A Vector3.zero result is treated as nothing found within 10 of pos, and a dead
			// nearest NPC cancels the attack without trying another.
			if ((closestPos = npCs.FindClosest(pos, 10, out npc)) != Vector3.zero)
			{
				if (npc.state != NPCState.Dead)
					targetPos = closestPos;
				else
					return;
			}
			else
			{
				return;
			}
		}
		else
		{
			targetPos = PlayerController.instance.transform.position;
			targetPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
		}

		animator.SetTrigger("Attack");
	}

	public void PyroAttack(Vector3 pos)
	{
		var closestPos = Vector3.zero;

		NPCController npc = null;
		if (attackTag == "NPC")
		{
			var npCs = NPCManager.Instance.get();
			if ((closestPos = npCs.FindClosest(pos, 10, out npc)) != Vector3.zero)
			{
				if (npc.state != NPCState.Dead)
					targetPos = closestPos;
				else
					return;
			}
			else
			{
				return;
			}
		}
		else
		{
			targetPos = PlayerController.instance.transform.position;
			targetPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
		}

		animator.SetTrigger("Attack");
	}

	public void BowAttack(Vector3 pos)
	{
		var closestPos = Vector3.zero;

		if (attackTag == "NPC")
		{
			NPCController npc = null;
			var npCs = NPCManager.Instance.get();
			// Bows reach 15 and, with no NPC in range, fall back to the player if the player is
			// within 15 of pos.
			if ((closestPos = npCs.FindClosest(pos, 15, out npc)) != Vector3.zero)
			{
				if (npc.state != NPCState.Dead)
					targetPos = closestPos;
				else
					return;
			}
			else
			{
				var player = PlayerController.instance;
				if (Vector3.Distance(player.transform.position, pos) < 15)
				{
					targetPos = player.transform.position;
					targetPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
				}
				else
					return;
			}
		}
		else
		{
			targetPos = PlayerController.instance.transform.position;
			targetPos = new Vector3(targetPos.x, this.transform.position.y, targetPos.z);
		}

		// Aims one unit above the target point, so a target at height 0 is shot at height 1.
		bowPos = new Vector3(targetPos.x, targetPos.y + 1f, targetPos.z);
		animator.SetTrigger("Attack Bow");
	}

	public void DisableAttack(bool disableMelee)
	{
		if (disableMelee)
		{
			colFound = 0;
		}

		// Turning the Animator off and on in one call resets it to its default state, unless it is
		// set to keep state on disable.
		animator.enabled = false;
		swordPoint.transform.parent.GetComponent<BoxCollider>().enabled = false;
		animator.enabled = true;
	}

	private void OnTriggerExitFromChild(Collider other)
	{
		if (other.name != "NinjaShape1") return;
		// Leaving contact takes back one counted hit, if there is one.
		colFound = Mathf.Max(colFound - 1, 0);
	}
}
