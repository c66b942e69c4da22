/*
 * Serializable set of references for one character skin: its Animator and the sword, axe and
 * shield transforms, plus a bool named green. All fields are public, so the Inspector or code can
 * set them.
 */
using System;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x20000A3")]
[Serializable]
public class SkinInfo
{
	// Token: 0x04000344 RID: 836
	[Token(Token = "0x4000344")]
	[FieldOffset(Offset = "0x8")]
	public Animator animator;

	// Token: 0x04000345 RID: 837
	[Token(Token = "0x4000345")]
	[FieldOffset(Offset = "0xC")]
	public Transform swordPoint;

	// Token: 0x04000346 RID: 838
	[Token(Token = "0x4000346")]
	[FieldOffset(Offset = "0x10")]
	public Transform axePoint;

	// Token: 0x04000347 RID: 839
	[Token(Token = "0x4000347")]
	[FieldOffset(Offset = "0x14")]
	public Transform shieldPoint;

	public bool green;
}
