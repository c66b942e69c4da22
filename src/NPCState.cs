using Il2CppDummyDll;

/// <summary>
/// Awake is 0, so a state field left unset starts as Awake rather than Ready.
/// </summary>
[Token(Token = "0x2000078")]
public enum NPCState
{
	// Token: 0x04000212 RID: 530
	[Token(Token = "0x4000212")]
	Awake,
	// Token: 0x04000213 RID: 531
	[Token(Token = "0x4000213")]
	Ready,
	// Token: 0x04000214 RID: 532
	[Token(Token = "0x4000214")]
	Attacking,
	// Token: 0x04000215 RID: 533
	[Token(Token = "0x4000215")]
	Dead,
	// Token: 0x04000216 RID: 534
	[Token(Token = "0x4000216")]
	Override,
	Defend,
	GoingToDefend,
	Rest,
	Moving,
	NoUpdate
}
