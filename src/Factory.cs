/*
 * Spawns build-step and build-complete particle effects from PoolManager using the two serialized
 * prefabs. Each effect is positioned, activated and played, then handed to
 * Utilities.PoolObjectWithDelay with a delay of 3, run as a coroutine owned by this component.
 * Instance is assigned in Awake, and execution order -1 lets that happen before the Awake of
 * default-order scripts.
 */
using UnityEngine;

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
		var effect = PoolManager.Instance.ReturnObject(buildStepParticle);
		var particle = effect.GetComponent<ParticleSystem>();
		particle.transform.localPosition = pos;
		effect.SetActive(true);
		particle.Play();
		StartCoroutine(Utilities.PoolObjectWithDelay(3, effect));
		return particle;
	}

	public ParticleSystem GetBuildCompleteParticle(Vector3 pos)
	{
		var effect = PoolManager.Instance.ReturnObject(buildCompleteParticle);
		var particle = effect.GetComponent<ParticleSystem>();
		particle.transform.localPosition = pos;
		effect.SetActive(true);
		particle.Play();
		StartCoroutine(Utilities.PoolObjectWithDelay(3, effect));
		return particle;
	}
}
