/*
 * Holds the hero and weapon tables set in the inspector together with the player's upgrade levels.
 * It turns a level into power, health or a limit by indexing those tables. Weapon and skill levels
 * are read from SecurePlayerPrefs once in Start and cached, while the hero level and power restore
 * level are read from storage on every call. Setters write through to storage, and skill levels
 * can only rise.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public static WeaponManager instance = null;

    #region Fields

    /// <summary>
    /// Every table is indexed by level, so each needs an entry for every level that can be stored.
    /// </summary>
    public int[] heroPowers, heroHealths;

    public int[] swordPowers, swordRanges;
    public int[] skill1Powers, skill2Powers, skill3Powers, skill3Limits, skill4Powers;

    /// <summary>
    /// UpgradeCanvasHandler indexes priceHeros by the current hero level, so each entry is the
    /// price of the next level.
    /// </summary>
    public int[] priceHeros, priceSwords, priceSkill1s, priceSkill2s, priceSkill3s, priceSkill4s;

    private int _swordLevel, _skill1Level, _skill2Level, _skill3Level, _skill4Level;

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

    /// <summary>
    /// Until Start runs, the cached levels read as 0, so early getters return the level 0 entries.
    /// </summary>
    void Start()
    {
        _swordLevel = SecurePlayerPrefs.GetInt("player_sword_level", 0);
        _skill1Level = SecurePlayerPrefs.GetInt("player_skill1_level", 0);
        _skill2Level = SecurePlayerPrefs.GetInt("player_skill2_level", 0);
        _skill3Level = SecurePlayerPrefs.GetInt("player_skill3_level", 0);
        _skill4Level = SecurePlayerPrefs.GetInt("player_skill4_level", 0);
    }

    #endregion

    #region Public methods

    public int getHeroLevel()
    {
        // Not cached, so a level written by setHeroLevel is seen at once.
        return SecurePlayerPrefs.GetInt("max_hero_level", 0);
    }

    public void setHeroLevel(int l)
    {
        SecurePlayerPrefs.SetInt("max_hero_level", l);
    }

    public int getHeroPowerCurrent()
    {
        int heroLevel = getHeroLevel();
        return heroPowers[heroLevel];
    }

    public int getHeroPowerByLevel(int l)
    {
        return heroPowers[l];
    }

    public int getHeroHealthCurrent()
    {
        int heroLevel = getHeroLevel();
        return heroHealths[heroLevel];
    }

    public int getHeroHealthByLevel(int l)
    {
        return heroHealths[l];
    }

    /// <summary>
    /// Unlike the skill setters, this can set the sword level lower.
    /// </summary>
    public void setSwordLevel(int l)
    {
        _swordLevel = l;
        SecurePlayerPrefs.SetInt("player_sword_level", l);
    }

    public int getSwordLevel()
    {
        return _swordLevel;
    }

    public void setSkill1Level(int l)
    {
        // Only raises the level: setSkill1Level(2) after level 3 changes nothing.
        if(l > _skill1Level)
        {
            _skill1Level = l;
            SecurePlayerPrefs.SetInt("player_skill1_level", l);
        }
    }

    public int getSkill1Level()
    {
        return _skill1Level;
    }

    public int getSkill2Level()
    {
        return _skill2Level;
    }

    public int getSkill3Level()
    {
        return _skill3Level;
    }

    public int getSkill4Level()
    {
        return _skill4Level;
    }

    public void setSkill2Level(int l)
    {
        if (l > _skill2Level)
        {
            _skill2Level = l;
            SecurePlayerPrefs.SetInt("player_skill2_level", l);
        }
    }

    public void setSkill3Level(int l)
    {
        if (l > _skill3Level)
        {
            _skill3Level = l;
            SecurePlayerPrefs.SetInt("player_skill3_level", l);
        }
    }

    public void setSkill4Level(int l)
    {
        if (l > _skill4Level)
        {
            _skill4Level = l;
            SecurePlayerPrefs.SetInt("player_skill4_level", l);
        }
    }

    public int getSwordPowerCurrent()
    {
        return swordPowers[getSwordLevel()];
    }

    public int getSkill1PowerCurrent()
    {
        return skill1Powers[getSkill1Level()];
    }

    public int getSkill2PowerCurrent()
    {
        return skill2Powers[getSkill2Level()];
    }

    public int getSkill3PowerCurrent()
    {
        return skill3Powers[getSkill3Level()];
    }

    public int getSkill3LimitCurrent()
    {
        return skill3Limits[getSkill3Level()];
    }

    public int getSkill4PowerCurrent()
    {
        return skill4Powers[getSkill4Level()];
    }

    /// <summary>
    /// Maps a weapon tag to its current power. skill2 and its prepare tag share one value, and any
    /// other tag, including null, gets 10.
    /// </summary>
    public int getPowerByTag(string tagString)
    {
        int returnPower = 10;
        switch (tagString)
        {
            case "ninja_weapon_hand":
                returnPower = getSwordPowerCurrent();
                break;
            case "ninja_weapon_skill1":
                returnPower = getSkill1PowerCurrent();
                break;
            case "ninja_weapon_skill2":
            case "ninja_weapon_skill2_prepare":
                returnPower = getSkill2PowerCurrent();
                break;
            case "ninja_weapon_skill3":
                returnPower = getSkill3PowerCurrent();
                break;
            case "ninja_weapon_skill4":
                returnPower = getSkill4PowerCurrent();
                break;
            default:
                returnPower = 10;
                break;
        }
        return returnPower;
    }

    public int getPowerRestoreLevel()
    {
        return SecurePlayerPrefs.GetInt("power_restore_level", 0);
    }

    public void setPowerRestoreLevel(int val)
    {
        SecurePlayerPrefs.SetInt("power_restore_level", val);
    }

    public int getPowerRestoreStepCurrent()
    {
        int powerLevel = getPowerRestoreLevel();
        // The restore step is one more than the stored level, so level 2 gives 3.
        return (powerLevel + 1);
    }

    #endregion
}
