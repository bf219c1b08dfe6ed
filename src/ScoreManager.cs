/*
 * Singleton that tallies a run's coins, kills and distance and drives the hit and combo pop-ups.
 * Every attack bumps a shared fire counter, and getHit compares it with the shot that last hit to
 * build streaks and combos. Once a second the player's x position is read as metres, shown, and
 * passed to GameManager. While no enemy has been killed, it is also passed to the run-without-kill
 * statistic. calculateScore banks the run's coins into Config and reports the run distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	private int _numOfSwordFire = 0;
	private int _numOfShurikenFire = 0;
	private int _numOfJump = 0;
	private int _numOfApexJump = 0;
	private int _numOfSkill1 = 0;
	private int _numOfSkill2 = 0;
	private int _numOfSkill3 = 0;
	private int _numOfSkill4 = 0;
	private int _meter = 0;
	/// <summary>
	/// Stays true until the first increaseEnemy call.
	/// </summary>
	private bool _isNotKill = true;

	public Text txtCoin;
	public Text txtHit;
	public GameObject hitSignal;
	public Text txtCombo;
	public GameObject comboSignal;

	public Text txtMeter;

	public Text txtVIP;

    private Animator _hitAnim;
    private Animator _comboAnim;
		
	private int coinCount = 0;
	private int enemyCount = 0;
    private int totalCoin = 0;
	[HideInInspector]
	public int numOfFire = 0; 

	private int _lastHit = 0;
	private int _numOfHit = 0;
	private int _numOfCombo = 0;
    /// <summary>
    /// Read from Config in Start; every coin gain in increaseCoin is multiplied by it.
    /// </summary>
    private int _coinMultiple = 1;

	public static ScoreManager instance = null;
	void Awake() {
		if (instance == null) {
			instance = this;
		} else if ( instance != this ) {
			Destroy(gameObject);	
		}
	}
	
	void Start() {
		initScore();
		_hideHit ();
		_hideCombo();
        totalCoin = Config.getTotalCoin();

		_hitAnim = hitSignal.GetComponent<Animator>();
		_comboAnim = comboSignal.GetComponent<Animator>();

		InvokeRepeating("_calculateMeter", 1f, 1f);

        _coinMultiple = Config.getCoinMultiple();

		if (Config.getVIP() > 0) {
			txtVIP.text = "VIP" + Config.getVIP().ToString();	
		}
	}
    void _setKilled() {
        _isNotKill = false;
    }
	public void calculateScore() {

		totalCoin += coinCount;
        Config.addCoin(coinCount);

        Config.setBestRun(_meter);
	}

	/// <summary>
	/// numOfFire counts shots. More hits from the same shot raise the combo, so the combo counts
	/// enemies one shot hits. A hit from the next shot keeps the hit streak with combo 1. A gap of
	/// two or more shots restarts at 1 hit and combo 1.
	/// </summary>
	public int getHit() {
		// With numOfFire 5 and _lastHit 4, a hit gives the next hit count and combo 1 and sets
		// _lastHit to 5; a second hit from that same shot then makes combo 2.
		if (numOfFire == _lastHit) {
			// Same times for fire
			_numOfCombo++;
			_numOfHit++;
		} else if (numOfFire - _lastHit == 1) {
			_numOfHit++;
			_numOfCombo = 1;
			_lastHit = numOfFire;
		} else {
			_numOfHit = 1;
			_numOfCombo = 1;
			_lastHit = numOfFire;
			// Different fire times
			// Lose Combo!
		}
		return _numOfHit;
	}

	public int getCombo() {
		return _numOfCombo;
	}

	public void increaseFire() {
		numOfFire++;
	}

	public void increaseSwordFire() {
		_numOfSwordFire++;
		increaseFire();
	}

	public void increaseShurikenFire() {
		_numOfShurikenFire++;
		increaseFire();
	}

	public void increaseSkillAttack1() {
		_numOfSkill1++;
		increaseFire();
	}

	public void increaseSkillAttack2() {
		_numOfSkill2++;
		increaseFire();
	}

	public void increaseSkillAttack3() {
		_numOfSkill3++;
		increaseFire();
	}

	public void increaseSkillAttack4() {
		_numOfSkill4++;
		increaseFire();
	}

	public void increaseJump() {
		_numOfJump++;
	}

	public void increaseJumpApex() {
		_numOfApexJump++;
	}

	void _calculateMeter() {
		// Metres are the player's world x truncated toward zero, so x 123.8 becomes 123.
		_meter = (int)Player.instance.gameObject.transform.position.x;

		txtMeter.text = _meter.ToString() + " m";
        GameManager.instance.setMeter(_meter);

		if (_isNotKill) {
			StatisticManager.runWithoutKill = _meter;
		}
	}

	public int getMeterRun() {
		return _meter;
	}

	public int getBestMeterRun() {
		return Config.getBestRun();
	}

	public int getCoinCount() {
		return coinCount;
	}
	public int getEnemyCount() {
		return enemyCount;
	}
	public int getTotalCoin() {
		return totalCoin;
	}
	public void initScore() {
		loadScoreFromRef ();
		updateUI ();
	}
	public static ScoreManager getInstance() {
		return instance;
	}
	public void loadScoreFromRef() {
        totalCoin = Config.getTotalCoin();
	}
	public void showHit() {
		// Pending hides are cancelled so the new pop-up gets its full three seconds.
		CancelInvoke ("_hideHit");
		getHit ();
		// A combo above 1 shows the combo pop-up with its bonus in place of the hit count.
		if (_numOfCombo > 1) {
			CancelInvoke("_hideCombo");
            SoundManager.instance.playCatchedDiamond();
			int coinOnCombo = 0;
			// Bonuses run 2→5, 3→10, 4→10, 5→15. These pass through increaseCoin, so a multiplier
			// of 2 turns a 3-kill combo into 20 coins.
			if (_numOfCombo == 2) {
				coinOnCombo = 5;
			} else if (_numOfCombo == 3) {
				coinOnCombo = 10;
			} else {
				coinOnCombo = (_numOfCombo - 2) * 5;
			}
			increaseCoin(coinOnCombo);
			txtCombo.text = _numOfCombo.ToString() + " kills combo\n +" + coinOnCombo.ToString();
			comboSignal.SetActive(true);
            _comboAnim.Play("ZoomOne");
            Invoke("_hideCombo", 3);
		} else {
			string ht = _numOfHit.ToString() + " hit";
			if (_numOfHit > 1) {
				ht = ht + "s";	
			}
			txtHit.text = ht;
			hitSignal.SetActive(true);
            _hitAnim.Play("ZoomOne");
            Invoke("_hideHit", 3);
		}
	}

    public void resetHit() {
        // Only the hit count is cleared; _lastHit and the combo stay, so another hit from the same
        // shot still raises the combo.
        _numOfHit = 0;
        _hideHit();
    }
	public void _hideHit() {
		hitSignal.SetActive(false);
	}
	
	public void _hideCombo() {
		comboSignal.SetActive(false);
	}

	public void saveTotalCoinToRef() {
        SecurePlayerPrefs.SetInt("total_coin", totalCoin);
	}

	public void updateUI() {
		updateCoinUI();
	}
	/// <summary>
	/// Only the run's counters are cleared; totalCoin is left as it is.
	/// </summary>
	public void resetScore() {
		enemyCount = 0;
		coinCount = 0;
	}
	public void increaseEnemy(int val = 1) {
		enemyCount += val;
		updateEnemyUI();
        _setKilled();
	}
	void updateEnemyUI() {
	}

	public void increaseCoin(int val = 1) {
        SoundManager.instance.playCoin();
		// The multiplier applies here, so one coin with multiplier 3 adds 3.
		coinCount += val * _coinMultiple;
		updateCoinUI();
	}
	void updateCoinUI() {
		txtCoin.text = coinCount.ToString();
	}

}
