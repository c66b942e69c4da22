/*
 * Serializable record pairing a subscription ID with two separate product-name strings, one for
 * the Apple store and one for the Google store. All three are public fields.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000040")]
[Serializable]
public class SubscriptionProduct
{
	// Token: 0x040000CB RID: 203
	[Token(Token = "0x40000CB")]
	[FieldOffset(Offset = "0x8")]
	public string subscriptionID;

	// Token: 0x040000CC RID: 204
	[Token(Token = "0x40000CC")]
	[FieldOffset(Offset = "0xC")]
	public string productNameAppleSubscription;

	// Token: 0x040000CD RID: 205
	[Token(Token = "0x40000CD")]
	[FieldOffset(Offset = "0x10")]
	public string productNameGoogleSubscription;
}
