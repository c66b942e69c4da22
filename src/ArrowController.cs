using System.Collections;
using UnityEngine;

/// <summary>
/// Flies an arrow to its target point; on arrival the first collider there with the attack tag
/// takes its damage.
/// </summary>
public class ArrowController : MonoBehaviour
{
	public void MoveTowards(Vector3 from, Vector3 to, string attackTag, int speed, int damage)
	{
		transform.position = from;
		transform.LookAt(to);
		StartCoroutine(Fly(to, attackTag, speed, damage));
	}

	private IEnumerator Fly(Vector3 to, string attackTag, int speed, int damage)
	{
		while (transform.position != to)
		{
			transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
			yield return null;
		}

		foreach (var collider in Physics.OverlapSphere(to, 1f))
		{
			var life = collider.GetComponentInParent<ALife>();
			if (collider.CompareTag(attackTag) && life != null)
			{
				life.TakeDamage(damage);
				break;
			}
		}

		Destroy(gameObject);
	}
}
