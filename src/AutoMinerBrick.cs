using DG.Tweening;
using UnityEngine;

/// <summary>
/// A trolley brick: sent to a point, then on to the ship (jumping when flagged), after which it
/// goes back under its trolley slot root, hidden.
/// </summary>
public class AutoMinerBrick : MonoBehaviour
{
	[SerializeField] private Transform ship;

	private Transform slotRoot;
	private Sequence seq;

	private void Awake()
	{
		slotRoot = transform.parent;
	}

	public void MoveTo(Vector3 position)
	{
		seq = DOTween.Sequence();
		seq.Append(transform.DOMove(position, 0.5f));
	}

	public void MoveToShip(bool jump = false)
	{
		seq.Append(jump ? transform.DOJump(ship.position, 2, 1, 0.5f) : transform.DOMove(ship.position, 0.5f));
		seq.AppendCallback(() =>
		{
			transform.SetParent(slotRoot);
			gameObject.SetActive(false);
		});
	}
}
