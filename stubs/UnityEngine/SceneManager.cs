// Stands in for the Unity engine API UnityEngine.SceneManagement (one scene in memory; loading a scene clears the objects not kept by DontDestroyOnLoad).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded => true;
		public bool IsValid() => handle != 0;
		public GameObject[] GetRootGameObjects() => Engine.objects.FindAll(g => g.transform.parent == null && !g.destroyed && !g.keepOnLoad).ToArray();
		public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
		public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
		public override bool Equals(object o) => o is Scene s && s == this;
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		public static readonly List<string> buildScenes = new List<string> { "Main" };
		static Scene active = new Scene { handle = 1, name = "Main", buildIndex = 0 };
		static int handles = 1;
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
		public static int sceneCount => 1;
		public static int sceneCountInBuildSettings => buildScenes.Count;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Load(sceneBuildIndex, mode);
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			int i = buildScenes.IndexOf(sceneName);
			if (i < 0) { buildScenes.Add(sceneName); i = buildScenes.Count - 1; }
			Load(i, mode);
		}
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation { isDone = false };
			LoadScene(sceneName, mode);
			var then = Engine.sceneLoadPending;
			Engine.sceneLoadPending = () => { then(); op.Complete(); };
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(buildScenes[sceneBuildIndex], mode);
		static void Load(int index, LoadSceneMode mode)
		{
			Engine.sceneLoadPending = () =>
			{
				var old = active;
				if (mode == LoadSceneMode.Single)
				{
					foreach (var go in Engine.objects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Engine.DestroyNow(go);
					sceneUnloaded?.Invoke(old);
				}
				active = new Scene { handle = ++handles, name = buildScenes[index], buildIndex = index };
				Time.LevelLoaded();
				sceneLoaded?.Invoke(active, mode);
			};
		}
		internal static void ResetState()
		{
			active = new Scene { handle = 1, name = buildScenes[0], buildIndex = 0 };
			sceneLoaded = null; sceneUnloaded = null;
		}
	}
}
