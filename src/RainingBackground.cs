using UnityEngine;

    public class RainingBackground : MonoBehaviour {
    	public GameObject rainPrefab;
    	private int rainIndex = 0;
    	public int maxRain = 20;
    	// Use this for initialization
    	void Start () {
    		InvokeRepeating("generateRain", 0f, 0.4f);
    	}
    	void generateRain() {
    		// Spawns maxRain drops, 20 by default, one every 0.4s. After that the repeat is
    		// cancelled.
    		if (rainIndex < maxRain) {
    			Instantiate(rainPrefab);
    			rainIndex++;
    		} else {
    			CancelInvoke("generateRain");
    		}
    	}
    }
