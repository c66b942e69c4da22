using System;

/// <summary>
/// The tower arrow; its damage is what towers and town halls take from a fireball.
/// </summary>
[Serializable]
public class GoldArrow
{
	public int WeaponDamage = 10;
}
