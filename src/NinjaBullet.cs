/*
 * Moves a projectile each frame along its direction plus the shooter's horizontal velocity.
 * Enemies wear its damage down through decreaseDamage, and it is destroyed at zero damage or when
 * it touches its boundary trigger.
 */
using UnityEngine;

public class NinjaBullet : MonoBehaviour {
	public float speed;
	private int _damage = 7;

	void Start() {
		_damage = WeaponManager.instance.getPowerByTag(tag);
	}

	public void decreaseDamage(int enemyPower) {
		// Damage 20 hit by power 8 leaves 12; power 25 clamps it to 0 and destroys the bullet.
		_damage -= enemyPower;
		if (_damage <= 0) {
			_damage = 0;
			Destroy(gameObject);
		}
	}

	public int getDamage() {
		return _damage;
	}

	private Vector2 direction;
	private Vector2 initialVelocity;

	public void initialize(Vector2 directionRef, Vector2 initVelocity) {
		direction = directionRef;
		initialVelocity = initVelocity;

		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * direction.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
	}
	void Update () {
		transform.Translate((direction + new Vector2(initialVelocity.x, 0)) * speed * Time.deltaTime, Space.World);
	}

    void OnTriggerEnter2D(Collider2D other) { 
		string otherTag = other.gameObject.tag;
		// Skill-4 bullets pass the usual boundary and stop only at the second one.
		if (tag == "ninja_weapon_skill4") {
			if (otherTag == "end_of_weapon2") {
				Destroy(gameObject);
			}
		} else {
			if (otherTag == "end_of_weapon") {
				Destroy(gameObject);
			}
		}
    }
}
