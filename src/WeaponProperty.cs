/*
 * Serializable weapon tier data holding its base damage.
 */
using System;

[Serializable]
public class WeaponProperty
{
	public int baseDamage;
}
