// Stand-ins for three plug-ins that no registry serves. The scripts name DG.Tweening and
// UnityEngine.Purchasing in using lines and call nothing in them, so each is an empty namespace.
// SecurePlayerPrefs keeps each value in PlayerPrefs under the key that the scripts give.
using UnityEngine;

namespace DG.Tweening { }

namespace UnityEngine.Purchasing { }

public static class SecurePlayerPrefs
{
	private static bool _initialized;

	public static void Init()
	{
		_initialized = true;
	}

	public static bool isInitialized()
	{
		return _initialized;
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
