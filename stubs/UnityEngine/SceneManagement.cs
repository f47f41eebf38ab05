// Stand-in for Unity's scene manager: the host hands in one builder per scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal string scene;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string active = "";
		static string requested;
		static List<AsyncOperation> loading = new List<AsyncOperation>();

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		public static void LoadScene(string sceneName) { requested = sceneName; }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneName };
			loading.Add(op);
			return op;
		}

		// Loads run at the end of the frame: roots not kept are destroyed, then the scene is built and woken.
		internal static void EndOfFrame()
		{
			foreach (AsyncOperation op in loading.ToArray())
			{
				op.progress = Math.Min(0.9f, op.progress + 0.45f);
				if (op.progress >= 0.9f && op.allowSceneActivation)
				{
					loading.Remove(op);
					requested = op.scene;
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (requested == null) return;
			string name = requested;
			requested = null;
			Engine.DestroyScene();
			loading.Clear();
			active = name;
			Engine.Build(builders[name]);
		}
	}
}
