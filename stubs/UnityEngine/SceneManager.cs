// Stand-in for Unity's UnityEngine.SceneManagement: there are no scene files, so loading a scene empties it
// and the host's part builds the new scene's objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static Scene active;

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// Unloads at once here; Unity finishes the load in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName) {
			foreach (GameObject gameObject in objects.ToArray()) {
				Object.Destroy(gameObject);
			}
			active = new Scene { name = sceneName };
		}
	}
}
