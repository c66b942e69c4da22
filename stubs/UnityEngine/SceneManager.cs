// Stands in for the Unity engine API UnityEngine.SceneManagement (loading a scene clears, at the end of the frame, the objects not kept by DontDestroyOnLoad).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static readonly List<string> buildScenes = new List<string> { "Main" };
		static Scene active = new Scene { name = "Main" };
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName)
		{
			if (!buildScenes.Contains(sceneName)) buildScenes.Add(sceneName);
			LoadScene(buildScenes.IndexOf(sceneName));
		}
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.sceneLoadPending = () =>
			{
				foreach (var go in Engine.objects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Engine.DestroyNow(go);
				active = new Scene { name = buildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
				Time.LevelLoaded();
			};
		}
		internal static void ResetState() => active = new Scene { name = buildScenes[0] };
	}
}
