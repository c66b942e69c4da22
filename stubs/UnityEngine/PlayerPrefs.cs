// Stands in for the Unity engine API UnityEngine.PlayerPrefs, kept in a JSON file (FilePath and GetAll are the stand-in's own API).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string s && s != "" ? s : Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
		static Dictionary<string, object> values;
		public static string FilePath { get => filePath; set { filePath = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				var text = File.Exists(filePath) ? File.ReadAllText(filePath) : "";
				if (text.Trim() != "")
				{
					using var doc = JsonDocument.Parse(text);
					foreach (var p in doc.RootElement.EnumerateObject())
					{
						var v = p.Value.EnumerateObject().GetEnumerator(); v.MoveNext();
						var e = v.Current;
						values[p.Name] = e.Name == "int" ? e.Value.GetInt32() : e.Name == "float" ? (object)e.Value.GetSingle() : e.Value.GetString();
					}
				}
				return values;
			}
		}
		/// <summary>
		/// Each change rewrites the file at once, unlike Unity, which keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static IReadOnlyDictionary<string, object> GetAll() => new Dictionary<string, object>(Values);

		public static void Save()
		{
			var all = Values;
			var dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			Directory.CreateDirectory(dir);
			using var stream = File.Create(filePath);
			using var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
			w.WriteStartObject();
			foreach (var kv in all)
			{
				w.WriteStartObject(kv.Key);
				switch (kv.Value)
				{
					case int i: w.WriteNumber("int", i); break;
					case float f: w.WriteNumber("float", f); break;
					default: w.WriteString("string", (string)kv.Value); break;
				}
				w.WriteEndObject();
			}
			w.WriteEndObject();
		}
	}
}
