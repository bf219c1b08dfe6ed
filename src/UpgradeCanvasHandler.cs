/*
 * Runs the hero upgrade screen. It shows stats and the next upgrade price for the stored hero
 * level, spends coins to raise that level, and opens the shop when coins fall short. On a first
 * visit it shows a tutorial panel after half a second. Escape closes the shop if it is open and
 * otherwise returns to Title.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCanvasHandler : MonoBehaviour
{
    public static UpgradeCanvasHandler instance = null;

    #region Fields

    public Text levelText, powerText, hpText, coinUpgradeText, totalCoinText;
    public GameObject shopPanel;

    private int _currentUpgradeCoin;
    private int _currentMaxLevel;
    public GameObject tutorialPanel;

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

        if (!SecurePlayerPrefs.isInitialized())
            SecurePlayerPrefs.Init();
    }

    void Start()
    {
        updateUI();

        if (!Config.isPlayedTutorial())
        {
            Invoke("_checkShowTutorial",0.5f);
            
        }
        
    }

    void _checkShowTutorial()
    {
        SoundManager.instance.playTouch();
        tutorialPanel.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.instance.playTouch();
            if (shopPanel.activeSelf)
                shopPanel.SetActive(false);
            else
                ClickBack();
        }
    }

    #endregion

    #region Public methods

    public void updateUI()
    {
        // All figures come from the stored hero level. priceHeros[level] is the cost of the next
        // level, so each WeaponManager table used here needs an entry at that level.
        _currentMaxLevel = WeaponManager.instance.getHeroLevel();
        levelText.text = "Max SSJ Level: " + _currentMaxLevel.ToString("D1");

        int heroPower = WeaponManager.instance.getHeroPowerByLevel(_currentMaxLevel);
        powerText.text = "Max Power: " + heroPower.ToString("D1");

        int heroHealth = WeaponManager.instance.getHeroHealthByLevel(_currentMaxLevel);
        hpText.text = "Max HP: " + heroHealth.ToString("D1");

        _currentUpgradeCoin = WeaponManager.instance.priceHeros[_currentMaxLevel];
        // Spaces in this custom pattern are literal characters, so digits are grouped in threes.
        coinUpgradeText.text = _currentUpgradeCoin.ToString("### ### ###");

        totalCoinText.text = Config.getTotalCoin().ToString("D1");

        // Keeps the player preview's skin matched to the shown level.
        Player.instance.GetComponent<TransformHelper>().forceTransformSkin(_currentMaxLevel);
    }

    public void updateUICoin()
    {
        totalCoinText.text = Config.getTotalCoin().ToString("D1");
    }

    #endregion

    #region Click methods

    public void ClickBack()
    {
        SoundManager.instance.playTouch();
        Config.loadScene("Title");
    }

    public void ClickUpgrade()
    {
        SoundManager.instance.playTouch();

        // At the top supported level the button does nothing, not even hide the tutorial panel.
        if(_currentMaxLevel < Config.maxTransformSupported)
        {
            // Coins are spent only when removeCoin reports success; otherwise the shop opens.
            if (Config.removeCoin(_currentUpgradeCoin))
            {
                WeaponManager.instance.setHeroLevel(_currentMaxLevel + 1);
                SoundManager.instance.playCatchedDiamond();
                updateUI();

                // Saves right after the upgrade and counts the tutorial as done.
                SecurePlayerPrefs.Save();
                Config.setPlayedTutorial();
            }
            else
            {
                showShopPanel();
            }

            // Hides the tutorial panel whether or not the upgrade went through.
            tutorialPanel.SetActive(false);
        }
    }

    public void showShopPanel()
    {
        shopPanel.SetActive(true);
    }

    public void ClickShowShop()
    {
        SoundManager.instance.playTouch();
        showShopPanel();
    }

    #endregion
}
