using UnityEngine.SceneManagement;

/// <summary>
/// Game-wide settings kept in SecurePlayerPrefs, and the scene loading.
/// </summary>
public static class Config
{
	/// <summary>
	/// The highest hero level.
	/// </summary>
	public const int maxTransformSupported = 3;

	public static int currentLevel = 0;
	public static bool isTutorial = false;

	/// <summary>
	/// The highest stage unlocked.
	/// </summary>
	public static int maxLevel
	{
		get { return SecurePlayerPrefs.GetInt("max_level", 0); }
		set { SecurePlayerPrefs.SetInt("max_level", value); }
	}

	/// <summary>
	/// Read from the key that ScoreManager.saveTotalCoinToRef writes.
	/// </summary>
	public static int getTotalCoin()
	{
		return SecurePlayerPrefs.GetInt("total_coin", 0);
	}

	public static void addCoin(int coin)
	{
		SecurePlayerPrefs.SetInt("total_coin", getTotalCoin() + coin);
	}

	/// <summary>
	/// Spends only when the total covers the price, and says whether it did.
	/// </summary>
	public static bool removeCoin(int coin)
	{
		if (getTotalCoin() < coin)
			return false;
		SecurePlayerPrefs.SetInt("total_coin", getTotalCoin() - coin);
		return true;
	}

	/// <summary>
	/// The coin multiple and the VIP level come from purchases; nothing in the game sets them.
	/// </summary>
	public static int getCoinMultiple()
	{
		return SecurePlayerPrefs.GetInt("coin_multiple", 1);
	}

	public static int getVIP()
	{
		return SecurePlayerPrefs.GetInt("vip", 0);
	}

	public static int getBestRun()
	{
		return SecurePlayerPrefs.GetInt("best_run", 0);
	}

	/// <summary>
	/// Keeps the larger run.
	/// </summary>
	public static void setBestRun(int meter)
	{
		if (meter > getBestRun())
			SecurePlayerPrefs.SetInt("best_run", meter);
	}

	public static bool isPlayedTutorial()
	{
		return SecurePlayerPrefs.GetInt("played_tutorial", 0) == 1;
	}

	public static void setPlayedTutorial()
	{
		SecurePlayerPrefs.SetInt("played_tutorial", 1);
	}

	public static void loadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	public static void loadLevel(int levelIndex)
	{
		currentLevel = levelIndex;
		loadScene("Game");
	}
}
