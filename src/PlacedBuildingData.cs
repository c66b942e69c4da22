/*
 * Serializable list of placed bases, empty by default, held by JALVEDORBackendApi.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlacedBuildingData
{
	public List<PlacedBase> bases = new List<PlacedBase>();
}
