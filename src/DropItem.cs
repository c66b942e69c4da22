/*
 * Marks an object as a drop and tags it with its Drop.Type.
 */
using UnityEngine;

public class DropItem : MonoBehaviour
{
	public Drop.Type dropType;
}
