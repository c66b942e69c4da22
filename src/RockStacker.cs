/*
 * Unity component whose only members are an Inspector-set array of brick objects and a Vector3
 * stack size; it declares no methods.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x20000A6")]
public class RockStacker : MonoBehaviour
{
	// Token: 0x04000355 RID: 853
	[Token(Token = "0x4000355")]
	[FieldOffset(Offset = "0xC")]
	[SerializeField]
	private GameObject[] bricks;

	// Token: 0x04000356 RID: 854
	[Token(Token = "0x4000356")]
	[FieldOffset(Offset = "0x10")]
	[SerializeField]
	private Vector3 stackSize;
}
