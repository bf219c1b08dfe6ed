/*
 * Keeps the first EnemyManager as the shared instance and spawns copies of its enemy prefab at
 * given positions.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public static EnemyManager instance = null;

	public GameObject enemyPrefab;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	public void initEnemy(Vector3 position)
	{
		Instantiate(enemyPrefab, position, Quaternion.identity);
	}
}
