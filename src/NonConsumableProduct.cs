using System;
using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// One-time product; currencyType reads REAL when unset, and virtualCurrencyID names a virtual
/// currency alongside the int price.
/// </summary>
[Token(Token = "0x200003F")]
[Serializable]
public class NonConsumableProduct
{
	// Token: 0x040000C7 RID: 199
	[Token(Token = "0x40000C7")]
	[FieldOffset(Offset = "0x8")]
	public string id;

	// Token: 0x040000C8 RID: 200
	[Token(Token = "0x40000C8")]
	[FieldOffset(Offset = "0xC")]
	public CurrencyType currencyType;

	// Token: 0x040000C9 RID: 201
	[Token(Token = "0x40000C9")]
	[FieldOffset(Offset = "0x10")]
	public int price;

	// Token: 0x040000CA RID: 202
	[Token(Token = "0x40000CA")]
	[FieldOffset(Offset = "0x14")]
	public string virtualCurrencyID;
}
