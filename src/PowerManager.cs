/*
 * Singleton that holds the hero's life and power and mirrors both to bars, texts and skill
 * buttons. Power regenerates once a second while the game is playing and is spent through
 * decreasePower. Each power change re-checks which skill buttons the player can afford. Life lost
 * through decreaseLife ends the game at zero. A separate boss bar is shown only while the boss has
 * life left. Start fills both stats to a fixed 100; refill later swaps in the level-based maxima.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerManager : MonoBehaviour {

    private int maxPower = 100;
    private int maxLife = 100;

    public Image lifeLine;
    public Image powerLine;

    public Text lifeTxt;
    public Text powerTxt;

    public Text bossLifeTxt;

    public Text heroLevelTxt;

	public int powerRestoreStep = 12;
    private int currentPower = 0;
    private int currentLife = 0;

    // BOSS
    public GameObject bossHealthUI;
    public Image bossHealthLine;

    // SKILLS
    public Button[] skillButtons;
    /// <summary>
    /// powerSkills[i] is the power cost of skillButtons[i], so this array must be at least as long
    /// as skillButtons.
    /// </summary>
    public int[] powerSkills;

    public static PowerManager instance = null;
    /// <summary>
    /// The first instance is kept; any later copy destroys its whole GameObject.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
        } else if ( instance != this ) {
            Destroy(gameObject);    
        }
    }

    void Start() {
        refillFirst();
        bossHealthUI.SetActive(false);
        // The first tick comes after one second, so it already uses the restore step read on the
        // next line.
        InvokeRepeating("autoRestorePower", 1f, 1f);
        powerRestoreStep = WeaponManager.instance.getPowerRestoreStepCurrent();
    }

    public void updateHeroLevelUI(int levelID) {
        heroLevelTxt.text = "Lv:" + levelID.ToString("D1");
    }

    void _updateButtonSkills() {
        int len = skillButtons.Length;
        for (int i = 0; i < len; i++) {
            // A button shows once power reaches its cost: with cost 30, power 30 shows it and
            // power 29 hides it.
            if (currentPower < powerSkills[i]) {
                skillButtons[i].gameObject.SetActive(false);
            } else {
                skillButtons[i].gameObject.SetActive(true);
            }
        }
    }

    public void setBossHealth(float bossLifePercent, int bhealth = 0, int maxbHealth = 0) {
        // A zero or negative percent hides the panel, but the text and bar are still written.
        if (bossLifePercent <= 0f) {
            bossHealthUI.SetActive(false);
        } else if (!bossHealthUI.activeSelf) {
            bossHealthUI.SetActive(true);
        }
        bossLifeTxt.text = bhealth.ToString() + " / " + maxbHealth.ToString();
        // The negative x mirrors the bar horizontally while its length follows the percent.
        bossHealthLine.transform.localScale = new Vector3(-bossLifePercent, 1, 1);
    }

    public static PowerManager getInstance() {
        return instance;
    }

    public int getCurrentPower() {
        return currentPower;
    }

    void autoRestorePower() {
        // With step 12, power 95 of 100 rises to 107 and is clamped to 100; at the maximum nothing
        // is written.
        if (GameManager.instance.getGameState() == GameManager.GameState.PLAYING && currentPower < maxPower) {
            currentPower = currentPower + powerRestoreStep;
            if (currentPower > maxPower) {
                currentPower = maxPower;
            }
            updateUIPower();
        }
    }

    public void refill() {
        maxPower = WeaponManager.instance.getHeroPowerByLevel(Player.instance.getPlayerLevel());
        maxLife = WeaponManager.instance.getHeroHealthByLevel(Player.instance.getPlayerLevel());
        currentPower = maxPower; currentLife = maxLife;
        updateUI();
    }

    public void refillFirst() {
        currentPower = maxPower = 100; currentLife = maxLife = 100;
        updateUI();
    }

    public void refillPower() {
        currentPower = maxPower;
        updateUIPower();
    }

    public void refillLife() {
        currentLife = maxLife;
        updateUILife();
    }

    public bool decreasePower(int val) {
        // Spending exactly all remaining power is allowed; a larger cost changes nothing and
        // returns false.
        if (val <= currentPower) {
            currentPower -= val;
            updateUIPower();
            return true;
        }
        return false;
    }

    public bool decreaseLife(int val) {
        // A hit equal to or above the remaining life counts as death: life 10 hit by 10 drops to
        // 0, ends the game as a loss and returns false.
        if (val < currentLife) {
            currentLife -= val;
            updateUILife();
            return true;
        } else {
            currentLife = 0;
            updateUILife();
            // Lose
            GameManager.instance.endGame(false);
            return false;
        }
    }

    public void updateUI() {
        updateUILife ();
        updateUIPower ();
    }

    public void updateUILife() {
        // The float cast makes 37 of 100 give 0.37 rather than integer 0.
        float progress = (float)currentLife/maxLife;
        lifeLine.transform.localScale = new Vector3(progress, 1, 1);   

        lifeTxt.text = currentLife.ToString() + " / " + maxLife.ToString();
    }

    public void updateUIPower() {
        float progress = (float)currentPower/maxPower;
        powerLine.transform.localScale = new Vector3(progress, 1, 1);

        powerTxt.text = currentPower.ToString() + " / " + maxPower.ToString();

        _updateButtonSkills();
    }
}
