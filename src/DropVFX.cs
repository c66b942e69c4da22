/*
 * Holds the sound data for a drop effect, set in the inspector.
 */
using UnityEngine;

public class DropVFX : MonoBehaviour
{
	public SoundData dropSound;
}
