using Il2CppDummyDll;
using UnityEngine;

namespace BattleLand
{
	// Token: 0x020000E8 RID: 232
	[Token(Token = "0x20000E8")]
	public sealed class Layer
	{
		// Token: 0x0400048A RID: 1162
		[Token(Token = "0x400048A")]
		public const int Default = 0;

		// Token: 0x0400048B RID: 1163
		[Token(Token = "0x400048B")]
		public const int TransparentFX = 1;

		// Token: 0x0400048C RID: 1164
		[Token(Token = "0x400048C")]
		public const int IgnoreRaycast = 2;

		// Token: 0x0400048D RID: 1165
		[Token(Token = "0x400048D")]
		public const int Water = 4;

		// Token: 0x0400048E RID: 1166
		[Token(Token = "0x400048E")]
		public const int UI = 5;

		// Token: 0x0400048F RID: 1167
		[Token(Token = "0x400048F")]
		public const int Player = 6;

		// Token: 0x04000490 RID: 1168
		[Token(Token = "0x4000490")]
		public const int Enemy = 7;

		// Token: 0x04000491 RID: 1169
		[Token(Token = "0x4000491")]
		public const int Objects = 8;

		// Token: 0x04000492 RID: 1170
		[Token(Token = "0x4000492")]
		public const int Ground = 9;

		// Token: 0x04000493 RID: 1171
		[Token(Token = "0x4000493")]
		public const int Disable = 10;

		// Token: 0x020000E9 RID: 233
		[Token(Token = "0x20000E9")]
		public sealed class Mask
		{
			// Token: 0x04000494 RID: 1172
			[Token(Token = "0x4000494")]
			public const int Default = 1;

			// Token: 0x04000495 RID: 1173
			[Token(Token = "0x4000495")]
			public const int TransparentFX = 2;

			// Token: 0x04000496 RID: 1174
			[Token(Token = "0x4000496")]
			public const int IgnoreRaycast = 4;

			// Token: 0x04000497 RID: 1175
			[Token(Token = "0x4000497")]
			public const int Water = 16;

			// Token: 0x04000498 RID: 1176
			[Token(Token = "0x4000498")]
			public const int UI = 32;

			// Token: 0x04000499 RID: 1177
			[Token(Token = "0x4000499")]
			public const int Player = 64;

			// Token: 0x0400049A RID: 1178
			[Token(Token = "0x400049A")]
			public const int Enemy = 128;

			// Token: 0x0400049B RID: 1179
			[Token(Token = "0x400049B")]
			public const int Objects = 256;

			// Token: 0x0400049C RID: 1180
			[Token(Token = "0x400049C")]
			public const int Ground = 512;

			// Token: 0x0400049D RID: 1181
			[Token(Token = "0x400049D")]
			public const int Disable = 1024;
		}
	}
}
