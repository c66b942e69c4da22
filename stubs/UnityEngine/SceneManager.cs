// Stands in for the Unity engine API UnityEngine.SceneManagement (loading a scene clears, at the end of the frame, the objects not kept by DontDestroyOnLoad).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static readonly List<string> buildScenes = new List<string> { "Main" };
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
			};
		}
	}
}
