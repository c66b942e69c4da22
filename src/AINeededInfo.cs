/*
 * Bundles inputs for an AI unit: opponents, their town hall, a retreat path, a path point, a
 * pending state and an attack-override flag.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using PathCreation;
using UnityEngine;

[Token(Token = "0x2000057")]
internal class AINeededInfo
{
	// Token: 0x0400011B RID: 283
	[Token(Token = "0x400011B")]
	[FieldOffset(Offset = "0x8")]
	public List<NPCController> opponentList;

	// Token: 0x0400011C RID: 284
	[Token(Token = "0x400011C")]
	[FieldOffset(Offset = "0xC")]
	public ALife opponentTownHall;

	// Token: 0x0400011D RID: 285
	[Token(Token = "0x400011D")]
	[FieldOffset(Offset = "0x10")]
	public PathCreator retreatPath;

	public Transform pathPoint;

	public NPCState? stateToChange;

	public bool overrideAttack;

	/// <summary>
	/// Fills only three fields, so opponentTownHall and retreatPath stay null and overrideAttack
	/// stays false until set. The list is kept by reference, not copied.
	/// </summary>
	public AINeededInfo(Transform pathPoint, List<NPCController> list, NPCState state)
	{
		this.pathPoint = pathPoint;
		this.opponentList = list;
		this.stateToChange = state;
	}
}
