using System;

[Serializable]
public class CatData
{
	public int SelectedSkin;
}
