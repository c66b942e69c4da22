using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks units with a coloured indicator that rides on the unit until it is detached.
/// </summary>
public class IndicatorManager : MonoBehaviour
{
	public static IndicatorManager Instance;

	[SerializeField]
	private SpriteRenderer indicatorPrefab;

	private readonly Dictionary<GameObject, SpriteRenderer> indicators = new Dictionary<GameObject, SpriteRenderer>();

	private void Awake()
	{
		Instance = this;
	}

	public void Attach(GameObject target, Color color)
	{
		SpriteRenderer indicator = Instantiate(this.indicatorPrefab, target.transform);
		indicator.color = color;
		this.indicators[target] = indicator;
	}

	public void Detach(GameObject target)
	{
		if (this.indicators.Remove(target, out SpriteRenderer indicator))
			Destroy(indicator.gameObject);
	}
}
