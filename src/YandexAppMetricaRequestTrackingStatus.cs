using Il2CppDummyDll;

/// <summary>
/// Unavailable is -1, so the other statuses start at 0 and the default value is NotDetermined, not
/// Unavailable.
/// </summary>
[Token(Token = "0x2000021")]
public enum YandexAppMetricaRequestTrackingStatus
{
	// Token: 0x04000062 RID: 98
	[Token(Token = "0x4000062")]
	Unavailable = -1,
	// Token: 0x04000063 RID: 99
	[Token(Token = "0x4000063")]
	NotDetermined,
	// Token: 0x04000064 RID: 100
	[Token(Token = "0x4000064")]
	Restricted,
	// Token: 0x04000065 RID: 101
	[Token(Token = "0x4000065")]
	Denied,
	// Token: 0x04000066 RID: 102
	[Token(Token = "0x4000066")]
	Authorized
}
