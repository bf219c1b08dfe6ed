// Stand-in for the Unity engine's UI and scene management: only the members that the game's scripts,
// the start and the tests call. Scene files are not written: sceneLoaded lets the start build the scene named.
using System;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour { }

	public class ScrollRect : MonoBehaviour
	{
		public float horizontalNormalizedPosition { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public GameObject[] GetRootGameObjects()
		{
			return Engine.objects.Where(g => g.transform.parent is null).ToArray();
		}
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		private static Scene _active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return _active;
		}

		/// <summary>
		/// Ends the current scene, every object destroyed, and makes the named one active.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.clear();
			_active = new Scene { name = sceneName };
			Console.WriteLine("Scene " + sceneName + " loaded");
			sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
		}
	}
}
