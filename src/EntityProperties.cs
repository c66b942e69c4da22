using System;

/// <summary>
/// Attribute values of a base, indexed by AttributeType.
/// </summary>
[Serializable]
public class EntityProperties
{
	public float[] values = { 100f };

	public float GetFloat(AttributeType type)
	{
		return values[(int)type];
	}
}
