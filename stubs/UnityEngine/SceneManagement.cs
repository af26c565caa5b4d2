// Plain stand-in for UnityEngine.SceneManagement: one active scene; LoadScene is the host's way to open a scene.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		private static Scene active = new Scene { name = string.Empty };
		public static event Action<Scene, Scene> activeSceneChanged;
		public static Scene GetActiveScene() => active;
		// On the main thread: makes the named scene active and tells the listeners, then destroys the old scene's objects.
		public static void LoadScene(string sceneName, int buildIndex)
		{
			Engine.mainThread = System.Threading.Thread.CurrentThread;
			Scene old = active;
			active = new Scene { name = sceneName, buildIndex = buildIndex };
			activeSceneChanged?.Invoke(old, active);
			foreach (GameObject go in GameObject.all.ToArray())
			{
				go.DestroyTree();
			}
		}
	}
}
