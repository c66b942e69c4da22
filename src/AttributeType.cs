/// <summary>
/// Indexes EntityProperties.values; MaxHealth is 0, so it reads the first entry.
/// </summary>
public enum AttributeType
{
	MaxHealth
}
