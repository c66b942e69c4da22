/*
 * Contract for anything that can be healed by an integer amount.
 */
using Il2CppDummyDll;

[Token(Token = "0x200009A")]
public interface IDoHeal
{
	// Token: 0x060004A7 RID: 1191
	[Token(Token = "0x60004A7")]
	void Heal(int amount);
}
