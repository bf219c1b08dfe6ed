/*
 * Exercises the Game scene's bullets, power panel, rain, scoring, meter and hero transformation
 * through Play commands, asserting on UI text, object presence and static Config and
 * StatisticManager values. Several tests seed SecurePlayerPrefs before loading with Play.Scene(…,
 * true), because a plain Play.Scene deletes all prefs first. Static state and the one active scene
 * are shared, which is why the assembly turns off test parallelization.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	[Fact]
	public void BulletHitsByItsTagFliesAndSpendsItsDamage()
	{
		Play.Scene("Game");
		var bullet = Play.Get<NinjaBullet>("Bullet");
		Assert.Equal(10, bullet.getDamage());

		bullet.initialize(Vector2.right, new Vector2(2, 5));
		float x = bullet.transform.position.x;
		Play.Do("wait 1");
		// With direction right and the given speed vector, the bullet is expected about 12 units
		// further on after one second, within 0.2.
		Assert.Equal(x + 12, bullet.transform.position.x, 0.2f);

		Play.Do("click Bullet decreaseDamage 7");
		Assert.Equal(3, bullet.getDamage());
		Assert.True(Play.Shown("Bullet"));
		// Damage 10 minus 7 leaves 3; spending the last 3 brings it to 0, and the bullet must then
		// be gone.
		Play.Do("click Bullet decreaseDamage 3");
		Assert.False(Play.Shown("Bullet"));
	}

	[Fact]
	public void EachBulletIsRemovedOnlyByItsOwnMarker()
	{
		// Each tuple is a bullet tag, the marker tag that removes it and the other bullet's marker
		// tag; the scene is reloaded on each pass so the first case leaves nothing behind.
		foreach (var (bullet, own, other) in new[] { ("ninja_weapon_hand", "end_of_weapon", "end_of_weapon2"), ("ninja_weapon_skill4", "end_of_weapon2", "end_of_weapon") })
		{
			Play.Scene("Game");
			Play.Find("Bullet").tag = bullet;
			Play.Find("EndOfWeapon").tag = other;
			Play.Do("touch Bullet EndOfWeapon");
			Assert.True(Play.Shown("Bullet"));
			Play.Find("EndOfWeapon").tag = own;
			Play.Do("touch Bullet EndOfWeapon");
			Assert.False(Play.Shown("Bullet"));
		}
	}

	[Fact]
	public void PowerPanelShowsBarsSkillsAndLevel()
	{
		Play.Scene("Game");
		Assert.Equal("100 / 100", Play.Text("LifeText"));

		// 100 − 70 gives 30, and the test expects one point restored during the one-second wait,
		// so the text reads 31.
		Play.Do("click PowerManager decreasePower 70", "wait 1");
		Assert.Equal("31 / 100", Play.Text("PowerText"));
		Assert.True(Play.Shown("Skill1"));
		Assert.False(Play.Shown("Skill2"));

		Play.Do("click PowerManager decreaseLife 40", "click PowerManager updateHeroLevelUI 2", "click PowerManager setBossHealth 0.5");
		Assert.Equal("60 / 100", Play.Text("LifeText"));
		Assert.Equal(0.6f, Play.Find("LifeLine").transform.localScale.x, 0.01f);
		Assert.Equal("Lv:2", Play.Text("HeroLevelText"));
		// Boss health 0.5 is expected as a bar scale of −0.5, while life 60 of 100 gives a scale
		// of 0.6.
		Assert.Equal(-0.5f, Play.Find("BossHealthLine").transform.localScale.x);

		SecurePlayerPrefs.SetInt("max_hero_level", 1);
		// refill picks up the max hero level written just before it, so life and power reach their
		// larger maximums without reloading the scene.
		Play.Do("click PowerManager refill");
		Assert.Equal("140 / 140", Play.Text("LifeText"));
		Assert.Equal("150 / 150", Play.Text("PowerText"));
		Assert.True(Play.Shown("Skill4"));
	}

	[Fact]
	public void PowerSpendsAllOrNothingRestoresWhilePlayingAndDeathEndsTheRun()
	{
		PlayerPrefs.DeleteAll();
		SecurePlayerPrefs.SetInt("power_restore_level", 11);
		Play.Scene("Game", true);
		// 101 is more than the 100 available, so nothing is spent and the power stays full.
		Play.Do("click ScoreManager increaseCoin 5", "click PowerManager decreasePower 101");
		Assert.Equal("100 / 100", Play.Text("PowerText"));

		// With restore level 11, the 5 spent points are back within one second.
		Play.Do("click PowerManager decreasePower 5", "wait 1");
		Assert.Equal("100 / 100", Play.Text("PowerText"));

		Play.Do("click PowerManager decreaseLife 100");
		Assert.Equal("0 / 100", Play.Text("LifeText"));
		Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.instance.getGameState());
		Assert.Equal(5, Config.getTotalCoin());

		// After game over, power spent is not restored: 100 − 50 still reads 50 after 2 s.
		Play.Do("click PowerManager decreasePower 50", "wait 2");
		Assert.Equal("50 / 100", Play.Text("PowerText"));
	}

	[Fact]
	public void RainSpawnsMaxRainDropsThatComeBackOnTheRight()
	{
		Play.Scene("Game");
		Play.Do("wait 12");

		var drops = SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name == "RainDrop(Clone)").ToList();
		Assert.Equal(Play.Get<RainingBackground>("Rain").maxRain, drops.Count);
		// Every drop must lie between −10.2 and 15, and each one either moves left or is put back
		// at x ≥ 10 on the right.
		Assert.All(drops, d => Assert.InRange(d.transform.position.x, -10.2f, 15));
		float x = drops[0].transform.position.x;
		Play.Do("wait 0.04");
		Assert.True(drops[0].transform.position.x < x || drops[0].transform.position.x >= 10);
	}

	[Fact]
	public void ScoreShowsHitsAndCombosThenKeepsTheRun()
	{
		PlayerPrefs.DeleteAll();
		SecurePlayerPrefs.SetInt("vip", 2);
		// The stage is set to 0, so ending the run with endGame 1 raises the stored max level to
		// 1.
		Config.currentLevel = 0;
		Play.Scene("Game", true);
		Assert.Equal("VIP2", Play.Text("VIPText"));

		Play.Do("click ScoreManager increaseFire", "click ScoreManager showHit", "click ScoreManager increaseFire", "click ScoreManager showHit");
		Assert.Equal("2 hits", Play.Text("HitText"));
		Play.Do("click ScoreManager showHit");
		// A third showHit after a single shot reports a two-kill combo with a +5 bonus, and the
		// coin count is 5.
		Assert.Equal("2 kills combo\n +5", Play.Text("ComboText"));
		Assert.Equal("5", Play.Text("CoinText"));
		Play.Do("click ScoreManager increaseFire", "click ScoreManager showHit");
		Assert.Equal("4 hits", Play.Text("HitText"));

		Play.Do("wait 3.1");
		Assert.False(Play.Shown("HitSignal"));
		Assert.False(Play.Shown("ComboSignal"));

		// The hero's x of 12 becomes the best run that is saved when the run ends.
		Play.Find("Hero").transform.position = new Vector3(12, 0, 0);
		Play.Do("wait 1", "click GameManager endGame 1");
		Assert.Equal(5, Config.getTotalCoin());
		Assert.Equal(12, Config.getBestRun());
		Assert.Equal(1, Config.maxLevel);
	}

	[Fact]
	public void ComboCountsTheEnemiesOfOneShotTimesTheCoinMultiple()
	{
		PlayerPrefs.DeleteAll();
		SecurePlayerPrefs.SetInt("coin_multiple", 2);
		Play.Scene("Game", true);
		Play.Do("click ScoreManager increaseFire", "click ScoreManager showHit", "click ScoreManager showHit");
		// With coin multiple 2 the label still shows +5, but the coin count rises by 10.
		Assert.Equal("2 kills combo\n +5", Play.Text("ComboText"));
		Assert.Equal("10", Play.Text("CoinText"));

		Play.Do("click ScoreManager increaseFire", "click ScoreManager showHit");
		Assert.Equal("3 hits", Play.Text("HitText"));

		Play.Do("click ScoreManager increaseFire", "click ScoreManager increaseFire",
			"click ScoreManager showHit", "click ScoreManager showHit", "click ScoreManager showHit");
		// After three hits on two shots the hit text reads "1 hit", the combo reports three kills
		// with +10, and the coins go from 10 to 40.
		Assert.Equal("1 hit", Play.Text("HitText"));
		Assert.Equal("3 kills combo\n +10", Play.Text("ComboText"));
		Assert.Equal("40", Play.Text("CoinText"));
	}

	[Fact]
	public void MeterFollowsTheHeroAndTheRunWithoutKillOnlyRises()
	{
		Play.Scene("Game");
		// The meter drops the fraction: 7.6 shows "7 m". runWithoutKill keeps its highest value
		// when the hero moves back, and it stops growing after a kill.
		Play.Find("Hero").transform.position = new Vector3(7.6f, 0, 0);
		Play.Do("wait 1.5");
		Assert.Equal("7 m", Play.Text("MeterText"));
		Assert.Equal(7, StatisticManager.runWithoutKill);

		Play.Find("Hero").transform.position = new Vector3(3, 0, 0);
		Play.Do("wait 1");
		Assert.Equal("3 m", Play.Text("MeterText"));
		Assert.Equal(7, StatisticManager.runWithoutKill);

		Play.Do("click ScoreManager increaseEnemy");
		Play.Find("Hero").transform.position = new Vector3(20, 0, 0);
		Play.Do("wait 1");
		Assert.Equal(7, StatisticManager.runWithoutKill);
		StatisticManager.numOfKill++;
		// numOfKill is static, so the value set here is expected to carry across the scene reload.
		Play.Scene("Game", true);
		Assert.Equal(1, StatisticManager.numOfKill);
	}

	[Fact]
	public void TransformationRefillsThenSwapsTheHeadThenEnds()
	{
		Play.Scene("Game");
		var head = Play.Get<SpriteRenderer>("Head");
		// The level is written after the scene loads, so transforming to level 2 can reach it; the
		// 50 spent power is refilled to the level-2 maximum of 220.
		SecurePlayerPrefs.SetInt("max_hero_level", 2);
		Play.Do("click PowerManager decreasePower 50", "click Hero showTransformEffect 2");
		Assert.Equal("220 / 220", Play.Text("PowerText"));
		Assert.True(Play.Shown("PreTransformEffect") && Play.Shown("TransformEffect"));
		Assert.Contains("kamehaStartSound", Play.Sounds());
		Assert.Equal("hero_head", head.sprite.name);

		// The head sprite changes only after one second, and both effects are gone by 2.1 s.
		Play.Do("wait 1");
		Assert.Equal("transforms/ssj2/dau", head.sprite.name);
		Assert.True(Play.Shown("TransformEffect"));
		Play.Do("wait 1.1");
		Assert.False(Play.Shown("PreTransformEffect") || Play.Shown("TransformEffect"));

		Play.Do("click Hero showPowerUpEffect");
		Assert.True(Play.Get<ParticleSystem>("PowerUpEffect").isPlaying);
	}
}
