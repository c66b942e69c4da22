using UnityEngine;

/// <summary>
/// Runs before default-order scripts so Instance is set before their Awake or Start reads it.
/// </summary>
[DefaultExecutionOrder(-1)]
public class Factory : MonoBehaviour
{
	public static Factory Instance;

	[SerializeField] private ParticleSystem buildStepParticle;
	[SerializeField] private ParticleSystem buildCompleteParticle;

	private void Awake()
	{
		Instance = this;
	}

	public ParticleSystem GetBuildStepParticle(Vector3 pos)
	{
		var obj = PoolManager.Instance.ReturnObject(buildStepParticle);
		var particle = obj.GetComponent<ParticleSystem>();
		particle.transform.localPosition = pos;
		obj.SetActive(true);
		particle.Play();
		// Each pooled effect is handed back after 3 seconds, so effects longer than that get cut
		// off.
		StartCoroutine(Utilities.PoolObjectWithDelay(3, obj));
		return particle;
	}

	public ParticleSystem GetBuildCompleteParticle(Vector3 pos)
	{
		var obj = PoolManager.Instance.ReturnObject(buildCompleteParticle);
		var particle = obj.GetComponent<ParticleSystem>();
		particle.transform.localPosition = pos;
		obj.SetActive(true);
		particle.Play();
		StartCoroutine(Utilities.PoolObjectWithDelay(3, obj));
		return particle;
	}
}
