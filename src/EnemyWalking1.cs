/*
 * A walking enemy variant with a ranged second attack: within aheadAttackDistance it uses attack0,
 * and otherwise within 8 units it uses attack1.
 */
using UnityEngine;

public class EnemyWalking1 : EnemyWalking
{
	/// <summary>
	/// This class declares its own Start, so the base setup is repeated here.
	/// </summary>
	void Start()
	{
		_rb2d = GetComponent<Rigidbody2D> ();

		InvokeRepeating ("_takeNextDecision", decisionDuration, decisionDuration);

		_takeNextAIAction ();

		_initHPBar ();
	}

	protected override bool _checkNearToAttack()
	{
		if (!GameManager.instance.isPlayingGame ()) {
			return false;
		}

		if (!_allowToAttack) {
			return false;
		}

		float _distance = this._getDistanceFromPlayer ();
		if (Mathf.Abs (_distance) < aheadAttackDistance) {
			this._attack (0);
			return true;
		}

		if (Mathf.Abs (_distance) < 8f) {
			this._attack (1);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike the base attack, the caller fixes the trigger index and no skill sound plays.
	/// </summary>
	void _attack(int attackIndex)
	{
		this.stopWalking ();

		float _distance = this._getDistanceFromPlayer ();
		if (_distance > 0) {
			// change position
			this._changeDirection(false);
		} else {
			// change position
			this._changeDirection(true);
		}

		anim.SetTrigger ("attack"+attackIndex);
	}
}
