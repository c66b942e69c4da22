/// <summary>
/// Game modes for GameSaveData.gameState; StoryMode is the only one.
/// </summary>
public enum GameType
{
	StoryMode
}
