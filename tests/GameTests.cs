using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	[Fact]
	public void RainSpawnsMaxRainDrops()
	{
		Play.Scene("Game");
		Play.Do("wait 10");

		var drops = SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == "RainDrop(Clone)").ToList();
		Assert.Equal(Play.Get<RainingBackground>("Rain").maxRain, drops.Count);
	}

	[Fact]
	public void ScoreCountsEveryEnemyOneShotHits()
	{
		Play.Scene("Game");
		Play.Do("click ScoreManager increaseFire", "click ScoreManager increaseFire",
			"click ScoreManager showHit", "click ScoreManager showHit", "click ScoreManager showHit");

		Assert.Equal("3 kills combo\n +10", Play.Text("ComboText"));
		Assert.Equal("15", Play.Text("CoinText"));
	}

	[Fact]
	public void MeterFollowsTheHero()
	{
		Play.Scene("Game");
		GameObject.Find("Hero").transform.position = new Vector3(7.6f, 0, 0);
		Play.Do("wait 1.5");

		Assert.Equal("7 m", Play.Text("MeterText"));
		Assert.Equal(7, StatisticManager.runWithoutKill);
	}
}
