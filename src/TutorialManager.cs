/*
 * Drives the tutorial as a series of steps counted by _stepIndex. nextStep shows a praise line,
 * advances the index and shows the new instruction two seconds later. For steps 2 to 4 it also
 * spawns an enemy, places the trap ahead of the player and holds further advances. TutorialTrap
 * freezes time and releases the hold when the player reaches it; fireFinishStep then advances the
 * step and unfreezes time. Step 5 schedules the end of the tutorial, which marks it played and
 * loads the Game scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance = null;

    #region Fields

    public Text infoText, coolText;

    public string[] coolTextStrings, instructionStrings;
    public GameObject tutTrap, jumpButton, nextButton;
    public GameObject buttonSword, buttonShuriken, buttonBomb, buttonBlade;
    private int _stepIndex = 0;
    private bool _isOnHold = false;

    #endregion

    #region Unity methods

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        _stepIndex = 0;
        setInfo(instructionStrings[0]);
        nextButton.SetActive(false);

        buttonSword.SetActive(false);
        buttonShuriken.SetActive(false);
        buttonBomb.SetActive(false);
        buttonBlade.SetActive(false);
    }

    void Update()
    {
    }

    #endregion

    #region Public methods

    public void setNoJump()
    {
        jumpButton.SetActive(false);
    }

    public void setJumpReady()
    {
        jumpButton.SetActive(true);
    }

    public void nextStep()
    {
        // Steps can't advance while held, and the index stops at 6.
        if (_isOnHold) return;
        if (_stepIndex >= 6) return;

        var stepIndex = _stepIndex;

        hideInfo();
        if (stepIndex >= coolTextStrings.Length)
            stepIndex %= coolTextStrings.Length;

        coolText.text = coolTextStrings[stepIndex];
        coolText.gameObject.SetActive(true);

        SoundManager.instance.playCatchedDiamond();

        _stepIndex++;

        // Invoke runs on scaled time, so while timeScale is 0 the instruction waits.
        Invoke("chooseNextStep", 2);

        if (_stepIndex == 2 || _stepIndex == 3 || _stepIndex == 4)
        {
            setNoJump();
            // The hold blocks the next nextStep until the player enters the trap.
            setOnHold();

            if (_stepIndex == 2)
                initEnemy(0);
            else if (_stepIndex == 3 || _stepIndex == 4 || _stepIndex == 5)
                initEnemy(1);
        }
        else
        {
            setJumpReady();
        }

        if (_stepIndex >= 4)
            nextButton.SetActive(true);

        // Each combat step reveals its weapon button and stops the pulse on the previous one;
        // steps 4 and 5 refill power first.
        switch (_stepIndex)
        {
            case 2:
                buttonSword.SetActive(true);
                break;
            case 3:
                buttonSword.GetComponent<TutorialTextEffect>().stopEffect();
                buttonShuriken.SetActive(true);
                break;
            case 4:
                PowerManager.instance.refill();
                buttonShuriken.GetComponent<TutorialTextEffect>().stopEffect();
                buttonBomb.SetActive(true);
                break;
            case 5:
                PowerManager.instance.refill();
                buttonBomb.GetComponent<TutorialTextEffect>().stopEffect();
                buttonBlade.SetActive(true);
                // The blade pulse stops after 7 seconds, and the tutorial ends on its own 15
                // seconds after step 5 begins.
                Invoke("_stopBladeEffect", 7);
                Invoke("ClickNext", 15);
                break;
            default:
                break;
        }
    }

    private void _stopBladeEffect()
    {
        buttonBlade.GetComponent<TutorialTextEffect>().stopEffect();
    }

    public void setUnHold()
    {
        _isOnHold = false;
    }

    public void setOnHold()
    {
        _isOnHold = true;
    }

    public void initEnemy(int tutTrapStatus = 0)
    {
        if (tutTrapStatus == 0)
        {
            // Both cases put the enemy 20 units ahead. The trap sits 17 units ahead for the first
            // fight and 15 for later ones, so the player reaches it before the enemy.
            EnemyManager.instance.initEnemy(new Vector3(Player.instance.getX() + 20f, 0, 0));
            tutTrap.transform.position = new Vector3(Player.instance.getX() + 17, 0f, 0f);
        }
        else
        {
            EnemyManager.instance.initEnemy(new Vector3(Player.instance.getX() + 20f, 0, 0));
            tutTrap.transform.position = new Vector3(Player.instance.getX() + 15, 0f, 0f);
        }
    }

    public void chooseNextStep()
    {
        // Runs after nextStep has advanced _stepIndex, so it shows the new step's text;
        // instructionStrings needs entries up to index 6.
        setInfo(instructionStrings[_stepIndex]);
    }

    public void fireFinishStep(int stepIndex = 0)
    {
        // Reports for any other step are ignored; continueScreen undoes the pause set by the trap.
        if (stepIndex == _stepIndex)
        {
            nextStep();
            continueScreen();
        }
    }

    public void hideInfo()
    {
        infoText.gameObject.SetActive(false);
    }

    public void setInfo(string s)
    {
        infoText.text = s;
        infoText.gameObject.SetActive(true);

        coolText.gameObject.SetActive(false);
    }

    public void pauseScreen()
    {
        Time.timeScale = 0;
    }

    public void continueScreen()
    {
        Time.timeScale = 1;
    }

    #endregion

    #region Click methods

    public void ClickNext()
    {
        Config.isTutorial = false;
        Config.setPlayedTutorial();
        Config.loadScene("Game");
    }

    #endregion
}
