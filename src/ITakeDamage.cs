/*
 * Contract for anything that can take an integer amount of damage.
 */
using Il2CppDummyDll;

[Token(Token = "0x200009B")]
public interface ITakeDamage
{
	// Token: 0x060004A8 RID: 1192
	[Token(Token = "0x60004A8")]
	void TakeDamage(int damage);
}
