/*
 * Serializable weapon: per-tier properties, an empty array by default, and an unlock flag.
 */
using System;

[Serializable]
public class Weapon
{
	public WeaponProperty[] Tier = new WeaponProperty[0];
	public bool IsUnlocked;
}
