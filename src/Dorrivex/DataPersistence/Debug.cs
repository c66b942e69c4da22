namespace Dorrivex.DataPersistence
{
	/// <summary>
	/// Log of the data persistence code, written to the engine's log.
	/// </summary>
	public static class Debug
	{
		public static void Log(string message)
		{
			UnityEngine.Debug.Log(message);
		}
	}
}
