using Il2CppDummyDll;

/// <summary>
/// Saved-progress keys, numbered from 0 by position. SwordmenCount to HorsemenCount (6 to 8) and
/// SpearmanCount to BalistaCount (23 to 28) line up with the numbers BarrackType uses, so a key
/// inserted before them shifts those counters off their troops; add keys only after ExtraHPLevel.
/// Renaming a member changes its name text wherever that name serves as a key.
/// </summary>
[Token(Token = "0x200007C")]
public enum PPKeys
{
	// Token: 0x04000249 RID: 585
	[Token(Token = "0x4000249")]
	Rock,
	// Token: 0x0400024A RID: 586
	[Token(Token = "0x400024A")]
	Coin,
	// Token: 0x0400024B RID: 587
	[Token(Token = "0x400024B")]
	LevelNo,
	// Token: 0x0400024C RID: 588
	[Token(Token = "0x400024C")]
	TotalSoldier,
	// Token: 0x0400024D RID: 589
	[Token(Token = "0x400024D")]
	_EnemyLevel,
	// Token: 0x0400024E RID: 590
	[Token(Token = "0x400024E")]
	EnemyCount,
	// Token: 0x0400024F RID: 591
	[Token(Token = "0x400024F")]
	SwordmenCount,
	// Token: 0x04000250 RID: 592
	[Token(Token = "0x4000250")]
	ArcherCount,
	// Token: 0x04000251 RID: 593
	[Token(Token = "0x4000251")]
	HorsemenCount,
	// Token: 0x04000252 RID: 594
	[Token(Token = "0x4000252")]
	EnemySwordmen,
	// Token: 0x04000253 RID: 595
	[Token(Token = "0x4000253")]
	EnemyArcher,
	// Token: 0x04000254 RID: 596
	[Token(Token = "0x4000254")]
	EnemyHorsemen,
	// Token: 0x04000255 RID: 597
	[Token(Token = "0x4000255")]
	PlayerHealthLevel,
	// Token: 0x04000256 RID: 598
	[Token(Token = "0x4000256")]
	PlayerTownHallLevel,
	// Token: 0x04000257 RID: 599
	[Token(Token = "0x4000257")]
	TowerOneLevel,
	// Token: 0x04000258 RID: 600
	[Token(Token = "0x4000258")]
	TowerTwoLevel,
	// Token: 0x04000259 RID: 601
	[Token(Token = "0x4000259")]
	AutoMineLevel,
	// Token: 0x0400025A RID: 602
	[Token(Token = "0x400025A")]
	DamageLevel,
	// Token: 0x0400025B RID: 603
	[Token(Token = "0x400025B")]
	ArmorLevel,
	// Token: 0x0400025C RID: 604
	[Token(Token = "0x400025C")]
	AttackStart,
	// Token: 0x0400025D RID: 605
	[Token(Token = "0x400025D")]
	WaveCount,
	// Token: 0x0400025E RID: 606
	[Token(Token = "0x400025E")]
	MoneyEarnedInLevel,
	// Token: 0x0400025F RID: 607
	[Token(Token = "0x400025F")]
	CoinMultiplier,
	// Token: 0x04000260 RID: 608
	[Token(Token = "0x4000260")]
	SpearmanCount,
	// Token: 0x04000261 RID: 609
	[Token(Token = "0x4000261")]
	SpearHorsemanCount,
	// Token: 0x04000262 RID: 610
	[Token(Token = "0x4000262")]
	GriffinRiderCount,
	// Token: 0x04000263 RID: 611
	[Token(Token = "0x4000263")]
	GiantCount,
	// Token: 0x04000264 RID: 612
	[Token(Token = "0x4000264")]
	PyromancerCount,
	// Token: 0x04000265 RID: 613
	[Token(Token = "0x4000265")]
	BalistaCount,
	// Token: 0x04000266 RID: 614
	[Token(Token = "0x4000266")]
	RateFirstTowerFall,
	// Token: 0x04000267 RID: 615
	[Token(Token = "0x4000267")]
	ExtraDamageLevel,
	// Token: 0x04000268 RID: 616
	[Token(Token = "0x4000268")]
	ExtraArmorLevel,
	// Token: 0x04000269 RID: 617
	[Token(Token = "0x4000269")]
	ExtraHPLevel,
	PlayerWeaponLevel,
	CollectedRockCount,
	CompleteBaseCount,
	PlayerDiedCount,
	NpcDiedCount,
	isFirstLevelKey,
	wasKilledKey
}
