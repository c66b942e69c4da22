/*
 * Serializable holder for a base's EntityProperties, which starts with default values.
 */
using System;

[Serializable]
public class BaseData
{
	public EntityProperties ep = new EntityProperties();
}
