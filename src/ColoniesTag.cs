/// <summary>
/// Keys of GameManager.currentColonies; there are two colonies, Colonies_1 and Colonies_2.
/// </summary>
public enum ColoniesTag
{
	Colonies_1,
	Colonies_2
}
