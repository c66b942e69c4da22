/*
 * Caches the animator hash of the States parameter, computed once by StringToHash.
 */
using UnityEngine;

public static class ControllerConstants
{
	public static readonly int States = Animator.StringToHash("States");
}
