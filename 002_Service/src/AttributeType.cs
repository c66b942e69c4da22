public enum AttributeType
{
	MaxHealth
}
