/*
 * Bridge behaviour that hooks only into Start, which Unity runs once before the first Update.
 */
using DG.Tweening;
using UnityEngine;

public class Bridge : MonoBehaviour
{
	private void Start()
	{
	}
}
