using Il2CppDummyDll;

/// <summary>
/// REAL is 0 and VIRTUAL 1, so an unset field reads REAL.
/// </summary>
[Token(Token = "0x2000042")]
public enum CurrencyType
{
	// Token: 0x040000D0 RID: 208
	[Token(Token = "0x40000D0")]
	REAL,
	// Token: 0x040000D1 RID: 209
	[Token(Token = "0x40000D1")]
	VIRTUAL
}
