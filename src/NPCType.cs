using Il2CppDummyDll;

/// <summary>
/// Values run 0 to 12 and differ from BarrackType (Swordsman is 0 here, Swordmen 6 there), so
/// casting between the two mismatches every kind.
/// </summary>
[Token(Token = "0x200007A")]
public enum NPCType
{
	// Token: 0x0400022D RID: 557
	[Token(Token = "0x400022D")]
	Swordsman,
	// Token: 0x0400022E RID: 558
	[Token(Token = "0x400022E")]
	Archer,
	// Token: 0x0400022F RID: 559
	[Token(Token = "0x400022F")]
	Horseman,
	// Token: 0x04000230 RID: 560
	[Token(Token = "0x4000230")]
	Spearman,
	// Token: 0x04000231 RID: 561
	[Token(Token = "0x4000231")]
	SpearHorseman,
	// Token: 0x04000232 RID: 562
	[Token(Token = "0x4000232")]
	GriffinRider,
	// Token: 0x04000233 RID: 563
	[Token(Token = "0x4000233")]
	Giant,
	// Token: 0x04000234 RID: 564
	[Token(Token = "0x4000234")]
	Pyromancer,
	// Token: 0x04000235 RID: 565
	[Token(Token = "0x4000235")]
	Balista,
	Soldier,
	Elite,
	Priest,
	Warrior
}
