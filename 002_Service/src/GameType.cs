public enum GameType
{
	StoryMode
}
