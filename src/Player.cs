/*
 * Keeps a single player reachable through instance, the first to wake, and reports its x position
 * and its hero level.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public static Player instance = null;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	public float getX()
	{
		return transform.position.x;
	}

	/// <summary>
	/// The hero level that WeaponManager stores.
	/// </summary>
	public int getPlayerLevel()
	{
		return WeaponManager.instance.getHeroLevel();
	}
}
