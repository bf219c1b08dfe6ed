using UnityEngine;

public class RainElement : MonoBehaviour {
	private float speed;
	public float speedMin;
	public float speedMax;
	Vector3 v;
	// Use this for initialization
	void Start () {
		speed = Random.Range(speedMin, speedMax);
		randomPos();
		randomSize();
		v = new Vector3(speed, 0, 0);
	}
	
	/// <summary>
	/// The streak moves by speed each frame, not scaled by deltaTime. Past x = -10 it respawns at x
	/// 10 to 15.
	/// </summary>
	void Update () {
		transform.position -= v;
		float xLeftScreen = 0;
		if (transform.position.x < xLeftScreen - 10) {
			randomPos();
		}
	}

	void randomPos() {
		float xLeftScreen = 0;
		transform.position = new Vector3(Random.Range(xLeftScreen + 10, xLeftScreen + 15), Random.Range(-5.5f, 5.5f), transform.position.z);
	}

	/// <summary>
	/// Width and height are drawn separately, so streaks differ in shape.
	/// </summary>
	void randomSize() {
		float minSize = Random.Range(0.1f, 1f);
		float maxSize = Random.Range(0.1f, 1f);
		transform.localScale = new Vector3(minSize, maxSize, 1);
	}
}
