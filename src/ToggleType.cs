using Il2CppDummyDll;

/// <summary>
/// None is 0, so an unset toggle field refers to no setting.
/// </summary>
[Token(Token = "0x20000CF")]
public enum ToggleType
{
	// Token: 0x04000430 RID: 1072
	[Token(Token = "0x4000430")]
	None,
	// Token: 0x04000431 RID: 1073
	[Token(Token = "0x4000431")]
	IsSound,
	// Token: 0x04000432 RID: 1074
	[Token(Token = "0x4000432")]
	IsMusic,
	// Token: 0x04000433 RID: 1075
	[Token(Token = "0x4000433")]
	IsHaptic,
	// Token: 0x04000434 RID: 1076
	[Token(Token = "0x4000434")]
	IsZoomed,
	Notification
}
