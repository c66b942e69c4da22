using Il2CppDummyDll;

/// <summary>
/// Values run 0 to 17 by position, so inserting or reordering renumbers every later member. They do
/// not line up with BarrackType: BarrackSwordsman is 5 here but Swordmen is 6 there, so a plain int
/// cast between them gives the wrong kind.
/// </summary>
[Token(Token = "0x2000067")]
public enum BaseType
{
	// Token: 0x0400018B RID: 395
	[Token(Token = "0x400018B")]
	PlayerTownHall,
	// Token: 0x0400018C RID: 396
	[Token(Token = "0x400018C")]
	Marketplace,
	// Token: 0x0400018D RID: 397
	[Token(Token = "0x400018D")]
	AutoMiner,
	// Token: 0x0400018E RID: 398
	[Token(Token = "0x400018E")]
	Blacksmith,
	// Token: 0x0400018F RID: 399
	[Token(Token = "0x400018F")]
	Hospital,
	// Token: 0x04000190 RID: 400
	[Token(Token = "0x4000190")]
	BarrackSwordsman,
	// Token: 0x04000191 RID: 401
	[Token(Token = "0x4000191")]
	BarrackArcher,
	// Token: 0x04000192 RID: 402
	[Token(Token = "0x4000192")]
	BarrackStables,
	// Token: 0x04000193 RID: 403
	[Token(Token = "0x4000193")]
	WatchTower,
	// Token: 0x04000194 RID: 404
	[Token(Token = "0x4000194")]
	WatchTower2,
	// Token: 0x04000195 RID: 405
	[Token(Token = "0x4000195")]
	EnemyTownHall,
	// Token: 0x04000196 RID: 406
	[Token(Token = "0x4000196")]
	BarrackSpearman,
	// Token: 0x04000197 RID: 407
	[Token(Token = "0x4000197")]
	BarrackSpearHorseman,
	// Token: 0x04000198 RID: 408
	[Token(Token = "0x4000198")]
	BarrackGriffinRider,
	// Token: 0x04000199 RID: 409
	[Token(Token = "0x4000199")]
	BarrackGiant,
	// Token: 0x0400019A RID: 410
	[Token(Token = "0x400019A")]
	BarrackPyromancer,
	// Token: 0x0400019B RID: 411
	[Token(Token = "0x400019B")]
	BarrackBalista,
	HERO
}
