/// <summary>
/// Panel kinds; Shop is the only one defined.
/// </summary>
public enum PanelType
{
	Shop
}
