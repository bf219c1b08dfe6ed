// The start: it plays the engine's part. Each scene is built as it loads; then one command a line is
// read from the input and followed by one frame, and `show` prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Seconds per frame: each command is followed by one frame of this length, so one second of
	/// game time takes 50 frames.
	/// </summary>
	public const float frame = 0.02f;
	private static bool _quit;

	public static void Main(string[] args)
	{
		// Application.Quit saves the preferences before it raises quitting, so the loop below
		// stops and Main does not save a second time.
		Application.quitting += () => _quit = true;
		Start(args.Length > 0 ? args[0] : "Title");
		string line;
		while (!_quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				// The frame that would follow the command is skipped here, so a failed command
				// leaves the game time unchanged.
				Console.WriteLine("Error: " + e.Message);
			}
		}
		if (!_quit)
			PlayerPrefs.Save();
	}

	/// <summary>
	/// Loads the first scene and runs its first frame.
	/// </summary>
	public static void Start(string scene)
	{
		// Number parsing in wait and value, and the formatting in show, then use a dot, as in
		// "0.5".
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Removing first keeps a single handler when Start runs again for each scene, so
		// Scenes.Build does not run twice per load.
		SceneManager.sceneLoaded -= Scenes.Build;
		SceneManager.sceneLoaded += Scenes.Build;
		SceneManager.LoadScene(scene);
		Engine.RunFrame(frame);
	}

	/// <summary>
	/// click OBJECT METHOD [VALUE], key NAME, touch OBJECT OTHER, wait SECONDS, scene NAME or show.
	/// </summary>
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0])
		{
			case "click":
				if (w.Length > 3)
					find(w[1]).SendMessage(w[2], value(w[3]));
				else
					find(w[1]).SendMessage(w[2]);
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(w[1]));
				break;
			case "touch":
				find(w[1]).SendMessage("OnTriggerEnter2D", find(w[2]).GetComponent<Collider2D>());
				break;
			case "wait":
				// Starts at 1 because the frame after the switch is counted: "wait 1" gives 50, so
				// 49 frames here plus that one.
				for (int i = 1; i < Math.Round(float.Parse(w[1]) / frame); i++)
					Engine.RunFrame(frame);
				break;
			case "scene":
				SceneManager.LoadScene(w[1]);
				break;
			case "show":
				Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (paused)" : ""));
				foreach (GameObject g in SceneManager.GetActiveScene().GetRootGameObjects())
					show(g, "  ");
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
		// Runs after every command, including scene, so Start runs on the newly built objects
		// before the next line.
		Engine.RunFrame(frame);
	}

	private static GameObject find(string name)
	{
		// GameObject.Find skips objects that are inactive in the hierarchy.
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	private static object value(string s)
	{
		// Integers are tried first, so "3" is sent as an int and "0.5" as a float; other text is
		// sent unchanged.
		if (int.TryParse(s, out int i))
			return i;
		if (float.TryParse(s, out float f))
			return f;
		return s;
	}

	private static void show(GameObject g, string indent)
	{
		// An inactive object is left out together with all of its children.
		if (!g.activeSelf)
			return;
		Transform t = g.transform;
		string line = $"{indent}{g.name} at ({t.position.x:0.##}, {t.position.y:0.##}) scale ({t.localScale.x:0.##}, {t.localScale.y:0.##})";
		Text text = g.GetComponent<Text>();
		if (text != null)
			line += $" text \"{text.text.Replace("\n", "\\n")}\"";
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null)
			line += " sprite " + sprite.sprite.name;
		foreach (AudioSource source in g.GetComponents<AudioSource>())
			if (source.isPlaying)
				line += " plays " + source.clip.name;
		ScrollRect scroll = g.GetComponent<ScrollRect>();
		if (scroll != null)
			line += $" scrolled {scroll.horizontalNormalizedPosition:0.##}";
		Animator anim = g.GetComponent<Animator>();
		if (anim != null)
			line += $" animator \"{anim.state}\" triggers \"{anim.triggers}\"";
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			show(t.GetChild(i).gameObject, indent + "  ");
	}
}
