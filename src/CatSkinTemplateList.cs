/*
 * Serializable list of cat skin templates, the type of DatabaseManager.CatSkinsWID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CatSkinTemplateList
{
	public List<CatSkinTemplate> list = new List<CatSkinTemplate>();
}
