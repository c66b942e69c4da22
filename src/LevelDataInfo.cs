using System;
using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// Spawn setting for one NPCType; countRange is a Vector2Int, so both ends are whole numbers.
/// </summary>
[Token(Token = "0x200006E")]
[Serializable]
public class LevelDataInfo
{
	// Token: 0x040001BE RID: 446
	[Token(Token = "0x40001BE")]
	[FieldOffset(Offset = "0x8")]
	public NPCType nPCType;

	// Token: 0x040001BF RID: 447
	[Token(Token = "0x40001BF")]
	[FieldOffset(Offset = "0xC")]
	public int startLevel;

	// Token: 0x040001C0 RID: 448
	[Token(Token = "0x40001C0")]
	[FieldOffset(Offset = "0x10")]
	public Vector2Int countRange;
}
