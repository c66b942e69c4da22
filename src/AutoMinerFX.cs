/*
 * Plays the dump particle system assigned in the inspector whenever PlayDump is called.
 */
using UnityEngine;

public class AutoMinerFX : MonoBehaviour
{
	[SerializeField] private ParticleSystem dumpParticle;

	public void PlayDump()
	{
		dumpParticle.Play();
	}
}
