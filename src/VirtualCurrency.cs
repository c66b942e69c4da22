/*
 * Serializable holder for a single virtual currency's string ID, nothing more.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000041")]
[Serializable]
public class VirtualCurrency
{
	// Token: 0x040000CE RID: 206
	[Token(Token = "0x40000CE")]
	[FieldOffset(Offset = "0x8")]
	public string id;
}
