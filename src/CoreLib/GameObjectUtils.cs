using UnityEngine;
using System.Collections.Generic;

namespace CoreLib{
	/// <summary>
	/// Extension helpers for searching and copying parts of a Transform hierarchy.
	/// </summary>
	public static class GameObjectUtils {

	/// <summary>
	/// Finds a child by recursively going through all the objects.
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="_root">Root.</param>
	/// <param name="_name">Name.</param>
	/// <param name="_enableWildcards">Determines if widlcards are enabled (disabled by default).</param>
	public static GameObject FindChild(this GameObject _root, string _name, bool _enableWildcards = false)
	{
		// A path such as "A/B/C" is matched one hierarchy level per segment, with no deep search.
		string[] search = _name.Split (new char[] {'/'});
		Transform result = _root.transform;
		foreach(string searchPart in search)
		{
			string cut = null;
			// Only a trailing "*" counts as a wildcard, and it matches names starting with the
			// rest. A lone "*" matches the first child checked.
			if (_enableWildcards && searchPart.Length > 0 && searchPart[searchPart.Length-1]=='*')
			{
					cut = searchPart.Substring (0, searchPart.Length - 1);
			}
			bool found=false;
			// Children are scanned last to first, so among duplicate names the last sibling wins.
			for (int i = result.childCount;i > 0; --i)
			{
					if (cut != null)
					{
						found = (result.GetChild (i-1).name.StartsWith (cut));
					}
					else
					{
						found = (result.GetChild (i-1).name == searchPart);
					}
					if (found) 
					{
						result = result.GetChild (i - 1);
						break;
					}
			}
			// Any segment without a match makes the whole lookup return null.
			if (!found) 
			{
				return null;
			}
		}
		return result.gameObject;
	}

	/// <summary>
	/// Finds Children with a certain tag recursively.
	/// </summary>
	/// <returns>The child objects with tag.</returns>
	/// <param name="_root">Root.</param>
	/// <param name="_tag">Tag.</param>
	public static GameObject[] FindChildObjectsWithTag(this GameObject _root, string _tag)
	{
		// Throws instead of returning an empty array for a null root or an empty tag.
		if (_root == null || string.IsNullOrEmpty (_tag))
			throw(new System.ArgumentException("Illegal arguments passed to FindGameObjectsWithTag()!"));
		List<GameObject> gameObjectList = new List<GameObject>();
		List<Transform> traverseList = new List<Transform> ();
		traverseList.Add (_root.transform);
		while (traverseList.Count > 0) 
		{
			// Stack-based depth-first walk. The root itself is included when tagged, and the
			// result is not in sibling order.
			Transform curTrans = traverseList[traverseList.Count-1];
			traverseList.RemoveAt (traverseList.Count-1);
			if (curTrans.childCount > 0)
			{
				for (int i = 0; i < curTrans.childCount; ++i)
				{
					traverseList.Add (curTrans.GetChild (i));
				}
			}
			if (curTrans.CompareTag (_tag))
			{
				gameObjectList.Add (curTrans.gameObject);
			}
		}
		return gameObjectList.ToArray ();
	}
	
	/// <summary>
	/// Sets the local Transform (local position, rotation, scale) of one Transform to the local transform of another Transform.
	/// </summary>
	/// <param name="_ltrans">The local Transform which shall be set.</param>
	/// <param name="_rtrans">The Transform from which the values shall be taken.</param>
	/// <param name="_reparent">Optional argument, which determines if the first transform shall be reparented under the second.</param>
	public static void Set(this Transform _ltrans, Transform _rtrans, bool _reparent = false)
	{
		if (_reparent)
		{
			// Setting parent keeps the world pose, so it comes before the local values are copied.
			_ltrans.parent = _rtrans.parent;
		}
		_ltrans.localPosition = _rtrans.localPosition;
		_ltrans.localRotation = _rtrans.localRotation;
		_ltrans.localScale = _rtrans.localScale;
	}
	
	/// <summary>
	/// Destroys a game object.
	/// </summary>
	/// <param name="_object">Object.</param>
	public static void DestroyObject (Object _object)
	{
		// Object.Destroy takes effect after the current frame's Update, not immediately.
		Object.Destroy (_object);
	}
	}
}
