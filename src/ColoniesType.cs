/// <summary>
/// Three colony kinds, named by weapon: sword, bow and spear.
/// </summary>
public enum ColoniesType
{
	Sword,
	Bow,
	Spear
}
