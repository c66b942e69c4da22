/*
 * Shows a stack of brick objects on the player as rocks are deposited and hides them as rocks are
 * used. Awake makes one hidden copy per brick prefab. Each event callback sets the shared index,
 * _counter and delay, then starts a coroutine that steps through the copies one per delay, so a
 * run lasts about 0.3 or 0.22 seconds whatever the amount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerRockDepositor : MonoBehaviour
{
	private void Awake()
	{
		for (int i = 0; i < this.bricks.Length; i++)
		{
			// Copies keep the prefab order, so list position i always holds brick i and stands at
			// height i in the stack.
			GameObject brick = Object.Instantiate<GameObject>(this.bricks[i]);
			brick.SetActive(false);
			this.brickList.Add(brick);
		}
		this.pc = base.GetComponent<PlayerController>();
	}

	/// <summary>
	/// Hides every brick from position length to the end and leaves earlier ones as they are; a
	/// length of 0 hides them all.
	/// </summary>
	private void EnableBricks(int length)
	{
		for (int i = length; i < this.brickList.Count; i++)
		{
			if (this.brickList[i].activeInHierarchy)
			{
				this.brickList[i].SetActive(false);
			}
		}
	}

	private void Start()
	{
		// Replaces any size set in the Inspector with the first prefab's scale, whose y is the
		// stacking step; this needs at least one prefab.
		this.size = this.bricks[0].transform.localScale;
	}

	private void OnEnable()
	{
		EventsController.OnBulkDepositRockEvent += this.BulkDepositRockCallback;
		EventsController.OnBulkUseRockEvent += this.BulkUseRockEvent;
		EventsController.OnPlayerReviveEvent += this.UseRockCallback;
	}

	private void OnDisable()
	{
		EventsController.OnBulkDepositRockEvent -= this.BulkDepositRockCallback;
		EventsController.OnBulkUseRockEvent -= this.BulkUseRockEvent;
		EventsController.OnPlayerReviveEvent -= this.UseRockCallback;
	}

	/// <summary>
	/// A trigger the weapon enters that belongs to a rock breaks it, with the player as the hitter.
	/// </summary>
	public void OnRockHit(Collider other)
	{
		RockController rock = other.GetComponentInParent<RockController>();
		if (rock != null)
		{
			rock.HitByAxe(base.GetComponent<Collider>());
		}
	}

	public void SetDepositor(bool enable)
	{
		// Disabling runs OnDisable and drops the event subscriptions, so a disabled depositor
		// ignores deposits, uses and revives.
		this.enabled = enable;
	}

	private void BulkDepositRockCallback(int amount)
	{
		// A new deposit is ignored while any brick is still visible, so deposits only start from
		// an empty stack.
		for (int i = 0; i < this.brickList.Count; i++)
		{
			if (this.brickList[i].activeInHierarchy)
			{
				return;
			}
		}
		this._counter = amount;
		this.index = 0;
		// Spreads the run over about 0.3 seconds: 6 rocks give 0.05 s per brick. With 0 rocks the
		// delay is infinite, but the loop body never runs because _counter starts at 0.
		this.delay = 0.3f / amount;
		base.StopCoroutine("Depositing");
		base.StartCoroutine("Depositing");
	}

	private void BulkUseRockEvent(int amount)
	{
		this._counter = amount;
		// Starts at the top bricks: with 10 bricks and 3 rocks used, positions 7, 8 and 9 are
		// hidden. A negative start, which comes from an amount larger than the list, is raised to
		// 0 inside Using.
		this.index = this.brickList.Count - amount;
		this.delay = 0.22f / amount;
		// Stopping a running Depositing keeps it from also advancing the shared index and
		// _counter.
		base.StopCoroutine("Depositing");
		base.StartCoroutine("Using");
	}

	private void UseRockCallback()
	{
		this._counter = this.brickList.Count;
		this.EnableBricks(0);
		this.index = 0;
		this.delay = 0.3f / this._counter;
		base.StopCoroutine("Depositing");
		base.StartCoroutine("Using");
	}

	/// <summary>
	/// Shows _counter bricks from index on, one every delay, stacked by brick height above offset.
	/// </summary>
	private IEnumerator Depositing()
	{
		for (; this._counter > 0 && this.index < this.brickList.Count; this._counter--, this.index++)
		{
			Transform brick = this.brickList[this.index].transform;
			brick.SetParent(base.transform);
			// Height comes from the list position: offset (0,1,0), size.y 0.2 and index 3 put the
			// brick at (0,1.6,0).
			brick.localPosition = this.offset + Vector3.up * this.size.y * this.index;
			brick.gameObject.SetActive(true);
			yield return new WaitForSeconds(this.delay);
		}
	}

	/// <summary>
	/// Hides _counter bricks from index on (at least from the first), one every delay.
	/// </summary>
	private IEnumerator Using()
	{
		this.index = Mathf.Max(this.index, 0);
		for (; this._counter > 0 && this.index < this.brickList.Count; this._counter--, this.index++)
		{
			this.brickList[this.index].SetActive(false);
			yield return new WaitForSeconds(this.delay);
		}
	}

	public void Take()
	{
		if (this.index >= this.brickList.Count)
		{
			this.index = 0;
		}
		// Nothing is hidden unless every brick is visible; a full stack is then cleared at once.
		for (int i = 0; i < this.brickList.Count; i++)
		{
			if (!this.brickList[i].activeInHierarchy)
			{
				return;
			}
		}
		for (int j = 0; j < this.brickList.Count; j++)
		{
			this.brickList[j].SetActive(false);
		}
	}

	[SerializeField]
	private GameObject[] bricks;

	[SerializeField]
	private Vector3 size;

	[SerializeField]
	private Vector3 offset;

	[SerializeField]
	private Transform shadowCast;

	private List<GameObject> brickList = new List<GameObject>();

	private int index;

	private float delay;

	private int _counter;

	private float highestPeakBrick;

	private PlayerController pc;
}
