/*
 * A MonoBehaviour holding one Inspector-set int, attackLayer, which is 0 unless changed.
 */
using UnityEngine;

public class TriggerBaseAttackEvent : MonoBehaviour
{
	[SerializeField] private int attackLayer = 0;
}
