/*
 * Keeps lifetime play counters in SecurePlayerPrefs through static properties. Every read and
 * write goes straight to storage, and no instance is needed.
 */
using UnityEngine;

public class StatisticManager : MonoBehaviour {

	#region Fields

    #endregion

    #region Unity methods

    /// <summary>
    /// Missing keys read as 0. Each setter stores the value as given, so numOfJump++ reads the
    /// stored count and writes it back plus one.
    /// </summary>
    public static int numOfJump
    {
        get { return SecurePlayerPrefs.GetInt("num_of_jump", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_jump",value); }
    }

    public static int numOfJumpApex
    {
        get { return SecurePlayerPrefs.GetInt("num_of_jumpapex", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_jumpapex", value); }
    }

    public static int numOfShurikenFire
    {
        // The key is shorter than the property name. Renaming it would reset stored counts to 0.
        get { return SecurePlayerPrefs.GetInt("num_of_shurikenf", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_shurikenf", value); }
    }

    public static int numOfSword
    {
        get { return SecurePlayerPrefs.GetInt("num_of_sword", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_sword", value); }
    }

    public static int numOfSkill1
    {
        get { return SecurePlayerPrefs.GetInt("num_of_skill1", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_skill1", value); }
    }

    public static int numOfSkill2
    {
        get { return SecurePlayerPrefs.GetInt("num_of_skill2", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_skill2", value); }
    }

    public static int numOfSkill3
    {
        get { return SecurePlayerPrefs.GetInt("num_of_skill3", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_skill3", value); }
    }

    public static int numOfKill
    {
        get { return SecurePlayerPrefs.GetInt("num_of_kill", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_kill", value); }
    }

    public static int numOfBoss
    {
        get { return SecurePlayerPrefs.GetInt("num_of_boss", 0); }
        set { SecurePlayerPrefs.SetInt("num_of_boss", value); }
    }

    /// <summary>
    /// Stores a best value: the setter writes only when the new value exceeds the stored one.
    /// Setting 3 after 5 leaves 5, so this counter can't be lowered or reset through the property.
    /// </summary>
    public static int runWithoutKill
    {
        get { return SecurePlayerPrefs.GetInt("run_without_kill", 0); }
        set {
                if (value > SecurePlayerPrefs.GetInt("run_without_kill", 0))
                     SecurePlayerPrefs.SetInt("run_without_kill", value);
        }
    }

	#endregion
}
