/*
 * Holds four paired groups of int arrays, indexes and quantities, with no behaviour.
 */
using UnityEngine;

public class EnemyWave : MonoBehaviour
{
    public int[] archerIndexes;
	public int[] archerQuantitys;
    
    public int[] flyingIndexes;
    public int[] flyingQuantitys;

    public int[] walkingIndexes;
	public int[] walkingQuantitys;

	public int[] bossIndexes;
	public int[] bossQuantitys;
}
