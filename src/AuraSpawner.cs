using UnityEngine;

/// <summary>
/// The aura particles around a base.
/// </summary>
public class AuraSpawner : MonoBehaviour
{
	public void Stop()
	{
		foreach (var particle in GetComponentsInChildren<ParticleSystem>())
			particle.Stop();
	}
}
