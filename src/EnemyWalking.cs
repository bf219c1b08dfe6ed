/*
 * Drives a ground enemy that walks toward the player and attacks when close. Two timers run side
 * by side: _takeNextAIAction picks a new mode (idle, chase or angry) after a random delay, while
 * _takeNextDecision acts on the current mode every decisionDuration seconds. Decisions only set
 * _moving. FixedUpdate turns _moving into force, caps horizontal speed and stops walks near the
 * player. Being hurt pushes the next decision back.
 */
using UnityEngine;

public class EnemyWalking : Enemy
{
	[SerializeField]
	public float speed;
	protected Rigidbody2D _rb2d;

	public float maxRunSpeed = 2.5f;
	public float moveForce = 10f;
	public float maxSpeed = 4f;

	public enum AIAction
	{
		FIND_AND_FIGHT,
		IDLE,
		ANGRY
	}

	protected AIAction _currentAI = AIAction.IDLE;

	public enum MovingDirection
	{
		RIGHT,
		LEFT,
		PAUSE
	}

    public MovingDirection _moving = MovingDirection.PAUSE;

    void Start()
	{
		_rb2d = GetComponent<Rigidbody2D> ();

		InvokeRepeating ("_takeNextDecision", decisionDuration, decisionDuration);

		_takeNextAIAction ();

		_initHPBar ();
	}

	protected void _reconsiderNextDecision()
	{
		// Restarting the repeat gives a hurt enemy a 1.5 second pause before its next decision,
		// after which the normal cadence resumes.
		this.CancelInvoke ("_takeNextDecision");
		this.InvokeRepeating ("_takeNextDecision", 1.5f, decisionDuration);
	}

	protected void _takeNextDecision()
	{
		switch (_currentAI) {
		case AIAction.IDLE:
			_checkNearToAttack ();
			break;
		case AIAction.FIND_AND_FIGHT:
			// An attack ends this decision, so a chasing enemy does not also start walking in the
			// same tick.
			if (_checkNearToAttack ())
				return;

		    _moveToPlayer ();

			break;
		case AIAction.ANGRY:
			stopWalking();
			break;
		}
	}

	protected void _moveToPlayer()
	{
		float _distance = this._getDistanceFromPlayer ();

		// Leaves a dead zone of one unit on each side: a distance of 3 walks right, -3 walks left
		// and 0.4 stops.
		if (_distance > 1) {
			this.startWalkingRight ();
		} else if (_distance < -1) {
			this.startWalkingLeft ();
		} else {
			this.stopWalking ();
        }
    }

    protected void _checkStopWalking( )
    {
        float _distance = this._getDistanceFromPlayer();
        // Stops a walk once within 1.5 units, a wider band than the 1-unit walk threshold, so
        // walking ends before reaching the player; a standing enemy's attack is left to play.
        if (_moving != MovingDirection.PAUSE && Mathf.Abs(_distance) < 1.5f)
        {
            this.stopWalking();
        }
    }

    protected AIAction _getRandomNextAIAction()
	{
		AIAction _random = _currentAI;
		// Random.Range with ints excludes its upper bound, so it gives 0 to 2 and covers all three
		// modes. Redrawing until the value differs means the mode always changes; for example,
		// IDLE leads to FIND_AND_FIGHT or ANGRY.
		while (_random == _currentAI) {
			_random = (AIAction)Random.Range (0, 3);
		}

		return _random;
	}

	protected void _takeNextAIAction()
	{
		_currentAI = this._getRandomNextAIAction ();
		switch (_currentAI) {
		case AIAction.IDLE:
			// Each mode schedules the next mode change itself, so the chain keeps going. Idle and
			// angry spells last 1 to 2 seconds, and chasing lasts 7 to 13 seconds.
			this.Invoke ("_takeNextAIAction", _randomAroundNumber (1.5f, 0.5f));
			break;
		case AIAction.FIND_AND_FIGHT:
			this.Invoke ("_takeNextAIAction", _randomAroundNumber (10f, 3));
			break;
		case AIAction.ANGRY:
			this.Invoke ("_takeNextAIAction", _randomAroundNumber (1.5f, 0.5f));
			break;
		}
	}

	protected float _randomAroundNumber(float num, float aroundNum) {
		return Random.Range (num - aroundNum, num + aroundNum);
	}

	protected bool _isInAttackArea ()
	{
		float _distance = this._getDistanceFromPlayer ();
		if (Mathf.Abs (_distance) < aheadAttackDistance) {
			return true;
		}
		return false;
	}

	protected virtual bool _checkNearToAttack()
	{
		if (!GameManager.instance.isPlayingGame ()) {
			return false;
		}

		if (!_allowToAttack) {
			return false;
		}

		float _distance = this._getDistanceFromPlayer ();
		if (Mathf.Abs (_distance) < aheadAttackDistance) {
			this.attack ();
			return true;
		}

		return false;
	}

	void Update ()
	{
		this.handleAnimation ();
    }

	void handleAnimation()
	{
        anim.SetFloat ("speed", Mathf.Abs (_rb2d.velocity.x));
	}


	public void attack()
	{
		this.stopWalking ();

		int randAttack = 0;
		// Random.Range excludes maxNumOfAttack, so with 3 attacks the trigger is attack0, attack1
		// or attack2.
		if (maxNumOfAttack > 1) {
			randAttack = Random.Range (0, maxNumOfAttack);
		}

		float _distance = this._getDistanceFromPlayer ();
		// Faces the player before attacking, using the same direction flag that right and left
		// walks use.
		if (_distance > 0) {
			// change position
			this._changeDirection(false);
		} else {
			// change position
			this._changeDirection(true);
		}

		anim.SetTrigger ("attack"+randAttack);
		// Plays a sound only when skillSounds has an entry for the chosen attack.
		if (skillSounds.Length > randAttack) {
			SoundManager.instance.playSFXPublic (skillSounds [randAttack]);
		}
	}

	public void FixedUpdate()
	{
		Vector2 _directionOfForce = Vector2.zero;
		if (_moving == MovingDirection.RIGHT) {
			_directionOfForce = Vector2.right;
		}
		else if (_moving == MovingDirection.LEFT) {
            _directionOfForce = Vector2.left;
		}

		if (_rb2d.velocity.x < maxSpeed) {
			_rb2d.AddForce (_directionOfForce * moveForce);
		}
			
		// Clamps horizontal speed but keeps its sign: with maxRunSpeed 2.5, a velocity x of -3.1
		// becomes -2.5.
		if (Mathf.Abs (_rb2d.velocity.x) > maxRunSpeed) {
			_rb2d.velocity = new Vector2 (Mathf.Sign(_rb2d.velocity.x) * maxRunSpeed, _rb2d.velocity.y);
		}

        this._checkStopWalking();
	}

	protected void stopWalking()
	{
		anim.Play ("idle");
		this._moving = MovingDirection.PAUSE;
	}

	void startWalkingLeft()
	{
		this._changeDirection (true);

		anim.Play ("walk");
        this._moving = MovingDirection.LEFT;
	}

	void startWalkingRight()
	{
		anim.Play ("walk");
		this._changeDirection (false);
		this._moving = MovingDirection.RIGHT;
	}

	
	public override void fire()
	{
		if (GameManager.instance.getGameState () != GameManager.GameState.PLAYING) {
			return;
		}

        SoundManager.instance.playSwordAttack();
	}

    public override void hurtMeEffect()
    {
        anim.SetTrigger("hurt");
        this._pushBack(1.2f);
        this.showEffectHit();

		this._reconsiderNextDecision ();
    }
}
