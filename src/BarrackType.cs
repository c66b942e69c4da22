using Il2CppDummyDll;

/// <summary>
/// Values match the PPKeys count members: Swordmen 6 is SwordmenCount, Spearmen 23 is
/// SpearmanCount, Balista 28 is BalistaCount. Renumbering either enum breaks that pairing.
/// </summary>
[Token(Token = "0x20000AE")]
public enum BarrackType
{
	// Token: 0x0400037B RID: 891
	[Token(Token = "0x400037B")]
	Swordmen = 6,
	// Token: 0x0400037C RID: 892
	[Token(Token = "0x400037C")]
	Archer,
	// Token: 0x0400037D RID: 893
	[Token(Token = "0x400037D")]
	Horsemen,
	// Token: 0x0400037E RID: 894
	[Token(Token = "0x400037E")]
	Spearmen = 23,
	// Token: 0x0400037F RID: 895
	[Token(Token = "0x400037F")]
	SpearHorsemen,
	// Token: 0x04000380 RID: 896
	[Token(Token = "0x4000380")]
	GriffinRider,
	// Token: 0x04000381 RID: 897
	[Token(Token = "0x4000381")]
	Giants,
	// Token: 0x04000382 RID: 898
	[Token(Token = "0x4000382")]
	Pyromancer,
	// Token: 0x04000383 RID: 899
	[Token(Token = "0x4000383")]
	Balista
}
