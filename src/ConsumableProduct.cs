using System;
using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// Consumable product entry; balance is an int amount paired with the currency named by
/// virtualCurrencyID.
/// </summary>
[Token(Token = "0x200003E")]
[Serializable]
public class ConsumableProduct
{
	// Token: 0x040000C4 RID: 196
	[Token(Token = "0x40000C4")]
	[FieldOffset(Offset = "0x8")]
	public string id;

	// Token: 0x040000C5 RID: 197
	[Token(Token = "0x40000C5")]
	[FieldOffset(Offset = "0xC")]
	public int balance;

	// Token: 0x040000C6 RID: 198
	[Token(Token = "0x40000C6")]
	[FieldOffset(Offset = "0x10")]
	public string virtualCurrencyID;
}
