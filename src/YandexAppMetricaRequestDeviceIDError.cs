using Il2CppDummyDll;

/// <summary>
/// Reasons a device ID request fails; UNKNOWN is 0 and so the default.
/// </summary>
[Token(Token = "0x200001B")]
public enum YandexAppMetricaRequestDeviceIDError
{
	// Token: 0x0400004A RID: 74
	[Token(Token = "0x400004A")]
	UNKNOWN,
	// Token: 0x0400004B RID: 75
	[Token(Token = "0x400004B")]
	NETWORK,
	// Token: 0x0400004C RID: 76
	[Token(Token = "0x400004C")]
	INVALID_RESPONSE
}
