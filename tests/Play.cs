using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game as the start does: its scenes, its commands and its frames.
/// </summary>
static class Play
{
	/// <summary>
	/// Loads a scene with fresh preferences, unless kept, and runs its first frame.
	/// </summary>
	public static void Scene(string name, bool keepPrefs = false)
	{
		if (!keepPrefs)
			PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Program.Start(name);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	public static string SceneName { get { return SceneManager.GetActiveScene().name; } }

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static T Get<T>(string name)
	{
		return Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}

	public static bool Shown(string name)
	{
		return Find(name) != null;
	}

	/// <summary>
	/// The clips that the sound manager's sources play, music first.
	/// </summary>
	public static string Sounds()
	{
		return string.Join(" ", Find("SoundManager").GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
	}
}
