using UnityEngine;

/// <summary>
/// Base of the walking enemies: the inspector settings, the HP bar, facing and push-back.
/// </summary>
public abstract class Enemy : MonoBehaviour
{
	public float decisionDuration = 1f;
	public float aheadAttackDistance = 1.5f;
	public int maxNumOfAttack = 1;
	public AudioClip[] skillSounds;

	public int maxHealth = 100;
	public GameObject hpBar;
	public GameObject effectHit;

	protected Animator anim;
	protected bool _allowToAttack = true;
	protected int _health;

	void Awake()
	{
		anim = GetComponent<Animator> ();
	}

	protected void _initHPBar()
	{
		_health = maxHealth;
		hpBar.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Positive when the player is to the right.
	/// </summary>
	protected float _getDistanceFromPlayer()
	{
		return Player.instance.getX () - transform.position.x;
	}

	/// <summary>
	/// A negative x scale faces left.
	/// </summary>
	protected void _changeDirection(bool toLeft)
	{
		float scaleX = Mathf.Abs (transform.localScale.x);
		transform.localScale = new Vector3 (toLeft ? -scaleX : scaleX, transform.localScale.y, transform.localScale.z);
	}

	/// <summary>
	/// Moves the enemy that far away from the player.
	/// </summary>
	protected void _pushBack(float distance)
	{
		float dx = -Mathf.Sign (_getDistanceFromPlayer ()) * distance;
		transform.position = transform.position + new Vector3 (dx, 0, 0);
	}

	public void showEffectHit()
	{
		effectHit.SetActive (true);
	}

	public abstract void fire();

	public abstract void hurtMeEffect();
}
