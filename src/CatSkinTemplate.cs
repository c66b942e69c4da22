/*
 * Serializable skin entry that pairs a numeric id with a mask name.
 */
using System;

[Serializable]
public class CatSkinTemplate
{
	public int id;
	public string maskName;
}
