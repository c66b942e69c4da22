/// <summary>
/// Holds Drop.Type, the kind of a dropped item: Diamond or Bronze.
/// </summary>
public class Drop
{
	public enum Type
	{
		Diamond,
		Bronze
	}
}
