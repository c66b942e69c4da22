using System;

/// <summary>
/// A base placed on the map, at posX/posZ on the ground plane.
/// </summary>
[Serializable]
public class PlacedBase
{
	public float posX;

	public float posZ;
}
