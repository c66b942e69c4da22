using Il2CppDummyDll;
using UnityEngine;

namespace BattleLand
{
	// Token: 0x020000EA RID: 234
	[Token(Token = "0x20000EA")]
	public sealed class Tag
	{
		// Token: 0x0400049E RID: 1182
		[Token(Token = "0x400049E")]
		public const string Untagged = "Untagged";

		// Token: 0x0400049F RID: 1183
		[Token(Token = "0x400049F")]
		public const string Respawn = "Respawn";

		// Token: 0x040004A0 RID: 1184
		[Token(Token = "0x40004A0")]
		public const string Finish = "Finish";

		// Token: 0x040004A1 RID: 1185
		[Token(Token = "0x40004A1")]
		public const string EditorOnly = "EditorOnly";

		// Token: 0x040004A2 RID: 1186
		[Token(Token = "0x40004A2")]
		public const string MainCamera = "MainCamera";

		// Token: 0x040004A3 RID: 1187
		[Token(Token = "0x40004A3")]
		public const string Player = "Player";

		// Token: 0x040004A4 RID: 1188
		[Token(Token = "0x40004A4")]
		public const string GameController = "GameController";

		// Token: 0x040004A5 RID: 1189
		[Token(Token = "0x40004A5")]
		public const string RockStatic = "RockStatic";

		// Token: 0x040004A6 RID: 1190
		[Token(Token = "0x40004A6")]
		public const string RockDynamic = "RockDynamic";

		// Token: 0x040004A7 RID: 1191
		[Token(Token = "0x40004A7")]
		public const string Enemy = "Enemy";

		// Token: 0x040004A8 RID: 1192
		[Token(Token = "0x40004A8")]
		public const string Base = "Base";

		// Token: 0x040004A9 RID: 1193
		[Token(Token = "0x40004A9")]
		public const string Command = "Command";

		// Token: 0x040004AA RID: 1194
		[Token(Token = "0x40004AA")]
		public const string Command2 = "Command2";

		// Token: 0x040004AB RID: 1195
		[Token(Token = "0x40004AB")]
		public const string ShowEnemyUI = "ShowEnemyUI";

		// Token: 0x040004AC RID: 1196
		[Token(Token = "0x40004AC")]
		public const string EnemyBase = "EnemyBase";

		// Token: 0x040004AD RID: 1197
		[Token(Token = "0x40004AD")]
		public const string Chest = "Chest";

		// Token: 0x040004AE RID: 1198
		[Token(Token = "0x40004AE")]
		public const string MountExit = "MountExit";
	}
}
