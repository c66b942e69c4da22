public enum PanelType
{
	Shop
}
