/*
 * Serializable player stats for one level; Program supplies two such rows.
 */
using System;

[Serializable]
public class PlayerConfigData
{
	public int health;
	public int damage;
}
