// Stands in for the Unity engine API Application, Screen, Debug and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		/// <summary>
		/// This property is settable here and defaults to Android, whereas in Unity it is read-only
		/// and gives the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static readonly List<string> openedURLs = new List<string>();
		/// <summary>
		/// Here the URL is only recorded, not opened as Unity does.
		/// </summary>
		public static void OpenURL(string url) => openedURLs.Add(url);
		public static event Action<string, string, LogType> logMessageReceived;
		internal static void Log(LogType type, string message, string stackTrace = "") => logMessageReceived?.Invoke(message, stackTrace, type);
	}

	public static class Screen
	{
		static Rect? m_SafeArea;
		/// <summary>
		/// Width and height are settable here with fixed defaults, whereas Unity's are read-only
		/// and come from the display.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static Rect safeArea { get => m_SafeArea ?? new Rect(0, 0, width, height); set => m_SafeArea = value; }
	}

	public static class Debug
	{
		static void Write(LogType type, string message, string stackTrace = "")
		{
			(type == LogType.Log || type == LogType.Warning ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? message : type + ": " + message);
			Application.Log(type, message, stackTrace);
		}
		public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString());
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Write(LogType.Error, message?.ToString());
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		public static void Register(string path, Object obj) => registry[path] = obj;
		public static Object Load(string path) => registry.TryGetValue(path, out var o) && o ? o : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}
}
