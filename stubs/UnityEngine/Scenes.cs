// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are builders that the host registers).
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Loads only queue a name; async loads have no progress value.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal string scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		public static Scene GetActiveScene () { return new Scene { name = Runtime.activeScene }; }
		public static void LoadScene (string sceneName) { Runtime.pendingLoad = sceneName; }
		public static AsyncOperation LoadSceneAsync (string sceneName) {
			AsyncOperation op = new AsyncOperation { scene = sceneName };
			Runtime.asyncLoads.Add (op);
			return op;
		}
	}
}
