/*
 * Serializable save record holding the game type and the stage number.
 */
using System;

[Serializable]
public class GameSaveData
{
	public GameType gameState;

	public int stage;
}
