using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		PLAYING,
		GAMEOVER
	}

	public static GameManager instance = null;

	private GameState _gameState = GameState.PLAYING;
	private int _meter = 0;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}

	void Start()
	{
		SoundManager.instance.playBackgroundMusic();
	}

	public GameState getGameState()
	{
		return _gameState;
	}

	public bool isPlayingGame()
	{
		return _gameState == GameState.PLAYING;
	}

	public void setMeter(int meter)
	{
		_meter = meter;
	}

	/// <summary>
	/// Ends the run once: the coins and the best distance are kept, and winning the highest unlocked
	/// level unlocks the next one.
	/// </summary>
	public void endGame(bool isWin)
	{
		if (_gameState != GameState.PLAYING)
			return;
		_gameState = GameState.GAMEOVER;

		ScoreManager.instance.calculateScore();

		if (isWin && Config.currentLevel == Config.maxLevel)
			Config.maxLevel = Config.currentLevel + 1;
	}
}
