// Stand-in for the Unity engine's values, components and services: only the members that the game's
// scripts, the start and the tests call. Nothing is drawn or heard; components keep what they were told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 left { get { return new Vector2(-1, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public enum Space { World, Self }

	public enum KeyCode { Escape }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		/// <summary>
		/// 1 for zero, as in the engine.
		/// </summary>
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return _random.Next(minInclusive, maxExclusive);
		}

		/// <summary>
		/// Both bounds are included.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)(_random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// Saves the preferences, as the engine does on quitting.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Console.WriteLine("Quitting");
			quitting?.Invoke();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening page " + url);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The art is missing: a blank placeholder named by its path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	/// <summary>
	/// Kept in memory, read from one file in the working folder on first use and written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string _file = "playerprefs.txt";
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> _all
		{
			get
			{
				if (_values == null)
					_values = File.Exists(_file) ? File.ReadAllLines(_file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return _values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return _all.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_all[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return _all.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			_all[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void Save()
		{
			File.WriteAllLines(_file, _all.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			_all.Clear();
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Collider2D : Component { }

	/// <summary>
	/// Moved by its velocity each physics step; drag slows it down. No gravity, no collisions.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	/// <summary>
	/// Remembers the state played and the triggers set, so that the screen can show them.
	/// </summary>
	public class Animator : Component
	{
		public string state = "";
		public string triggers = "";

		public void SetFloat(string name, float value) { }

		public void SetTrigger(string name)
		{
			triggers = triggers == "" ? name : triggers + " " + name;
		}

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	public class Animation : Component
	{
		public bool isPlaying;

		public bool Play()
		{
			return isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public float volume = 1;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
}
