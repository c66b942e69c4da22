/// <summary>
/// Kinds of marker; Base is the only kind defined.
/// </summary>
public enum MarkerType
{
	Base
}
