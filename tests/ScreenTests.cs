/*
 * Checks the menu screens by loading the Title, Stage, Upgrade and Tutorial scenes and driving
 * their handlers through Play commands, asserting on visible objects, texts, sounds, the active
 * scene name and stored Config values. Config fields are set before Play.Scene(…, true) so the
 * scene reads them on load. The quit and survey paths are observed from outside, through the
 * Application.quitting event and a redirected Console.Out.
 */
using System;
using System.IO;
using CoreLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void QuitBoxShowsItsButtonsClosesAndQuits()
	{
		Play.Scene("Title");
		Assert.True(Play.Shown("YesButton") && Play.Shown("NoButton"));
		Assert.False(Play.Shown("OKButton"));
		// Box type 1 hides Yes and No; OK then closes the box and plays only the touch sound.
		Play.Do("click QuitBox updateBoxType 1");
		Assert.False(Play.Shown("YesButton") || Play.Shown("NoButton"));
		Play.Do("click QuitBox ClickOK");
		Assert.False(Play.Shown("QuitBox"));
		Assert.Equal("touchSound", Play.Sounds());

		Play.Scene("Title");
		bool quit = false;
		// Quitting is detected through the Application.quitting event, and the handler is removed
		// right away so later tests do not set this flag.
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Play.Do("click QuitBox ClickYes");
		Application.quitting -= onQuit;
		Assert.True(quit);
		Assert.False(Play.Shown("QuitBox"));
	}

	[Fact]
	public void StageMapOpensStagesUpToTheHighestUnlocked()
	{
		PlayerPrefs.DeleteAll();
		// With max level 2, stage 2 is the focused open stage, stage 3 is locked, and stage 5 is
		// shown larger with a boss image.
		Config.maxLevel = 2;
		Play.Scene("Stage", true);
		Assert.True(Play.Find("Stage2").FindChild("ActiveIcon").activeSelf);
		Assert.True(Play.Find("Stage2").FindChild("Focus").activeSelf);
		Assert.False(Play.Find("Stage1").FindChild("Focus").activeSelf);
		Assert.False(Play.Find("Stage3").FindChild("ActiveIcon").activeSelf);
		Assert.Equal(1.5f, Play.Find("Stage5").transform.localScale.x);
		Assert.True(Play.Find("Stage5").FindChild("BossImage").activeSelf);

		// Clicking a locked stage keeps the Stage scene and only plays arrowHit; clicking an open
		// stage loads Game and sets the current level.
		Play.Do("click Stage3 ClickMe");
		Assert.Equal("Stage", Play.SceneName);
		Assert.Equal("arrowHit", Play.Sounds());
		Play.Do("click Stage1 ClickMe");
		Assert.Equal("Game", Play.SceneName);
		Assert.Equal(1, Config.currentLevel);
	}

	[Fact]
	public void StageZeroIsAlwaysOpenAndLateStagesOpenTheSurvey()
	{
		PlayerPrefs.DeleteAll();
		// Stage 0 stays open even when the max level is below it.
		Config.maxLevel = -1;
		Play.Scene("Stage", true);
		Assert.True(Play.Find("Stage0").FindChild("ActiveIcon").activeSelf);

		Config.maxLevel = 60;
		Play.Scene("Stage", true);
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so the page that stage 58 opens can be checked; the scene
		// does not change.
		Console.SetOut(output);
		Play.Do("click Stage58 ClickMe");
		Console.SetOut(console);
		Assert.Contains("Opening page https://survey.example/stage-form", output.ToString());
		Assert.Equal("Stage", Play.SceneName);
	}

	[Fact]
	public void StageScreenRestoresTheScrollAndGoesBack()
	{
		Play.Scene("Stage");
		// The saved scroll position of 0.4 must come back after the Stage scene is reloaded.
		Play.Do("click StageScroll set_horizontalNormalizedPosition 0.4", "click StageCanvas scrollSavePos", "scene Stage");
		Assert.Equal(0.4f, Play.Get<ScrollRect>("StageScroll").horizontalNormalizedPosition);

		Play.Do("key Escape");
		Assert.Equal("Title", Play.SceneName);
		Play.Scene("Stage");
		Play.Do("click StageCanvas ClickBack");
		Assert.Equal("Title", Play.SceneName);
	}

	[Fact]
	public void UpgradeSpendsCoinsOnTheNextHeroLevel()
	{
		PlayerPrefs.DeleteAll();
		// 150 coins against a price of 20 buys one level and leaves 130; the upgrade also hides
		// the tutorial panel and marks the tutorial as played.
		Config.addCoin(150);
		Play.Scene("Upgrade", true);
		Assert.Equal("Max SSJ Level: 0", Play.Text("LevelText"));
		Assert.Equal("Max Power: 100", Play.Text("PowerText"));
		Assert.Equal("20", Play.Text("PriceText").Trim());
		Assert.Equal("150", Play.Text("CoinText"));
		Play.Do("wait 0.6");
		Assert.True(Play.Shown("TutorialPanel"));

		Play.Do("click UpgradeCanvas ClickUpgrade");
		Assert.Equal("Max SSJ Level: 1", Play.Text("LevelText"));
		Assert.Equal("Max HP: 140", Play.Text("HPText"));
		Assert.Equal("130", Play.Text("CoinText"));
		Assert.Equal("transforms/ssj1/dau", Play.Get<SpriteRenderer>("Head").sprite.name);
		Assert.False(Play.Shown("TutorialPanel"));
		Assert.True(Config.isPlayedTutorial());

		Play.Do("key Escape");
		Assert.Equal("Title", Play.SceneName);
	}

	[Fact]
	public void UpgradeOpensTheShopWithoutCoinsAndSpendsNothingAtTheTop()
	{
		PlayerPrefs.DeleteAll();
		// 5 coins are fewer than the price, so the shop opens and nothing is spent; Escape closes
		// only the shop and keeps the Upgrade scene.
		Config.addCoin(5);
		Play.Scene("Upgrade", true);
		Play.Do("click UpgradeCanvas ClickUpgrade");
		Assert.True(Play.Shown("ShopPanel"));
		Assert.Equal(5, Config.getTotalCoin());
		Play.Do("key Escape");
		Assert.False(Play.Shown("ShopPanel"));
		Assert.Equal("Upgrade", Play.SceneName);

		Config.addCoin(5000);
		SecurePlayerPrefs.SetInt("max_hero_level", Config.maxTransformSupported);
		// At the highest supported level, an upgrade neither spends the 5005 coins nor opens the
		// shop.
		Play.Scene("Upgrade", true);
		Play.Do("click UpgradeCanvas ClickUpgrade");
		Assert.Equal(5005, Config.getTotalCoin());
		Assert.False(Play.Shown("ShopPanel"));
	}

	[Fact]
	public void TutorialRunsItsStepsAndEndsInGame()
	{
		Play.Scene("Tutorial");
		Assert.Equal("Tap Jump to jump", Play.Text("InfoText"));
		Assert.False(Play.Shown("Sword"));

		Play.Do("click Tutorial fireFinishStep 0");
		Assert.Equal("Great!", Play.Text("CoolText"));
		Play.Do("wait 2");
		Assert.Equal("Jump again in the air for a double jump", Play.Text("InfoText"));

		Play.Do("click Tutorial fireFinishStep 1", "wait 0.5");
		Assert.Equal(20, Play.Find("WalkingEnemy(Clone)").transform.position.x, 0.5f);
		Assert.Equal(17, Play.Find("TutTrap").transform.position.x);
		Assert.False(Play.Shown("JumpButton"));
		// During the sword step the sword is scaled between 1.01 and 1.21, and it is back at 1
		// once the step ends.
		Assert.InRange(Play.Find("Sword").transform.localScale.x, 1.01f, 1.21f);

		// Touching the trap pauses time at scale 0; finishing the step resumes it at 1.
		Play.Do("touch TutTrap Hero");
		Assert.Equal(0, Time.timeScale);
		Play.Do("click Tutorial fireFinishStep 2");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Play.Find("Sword").transform.localScale.x);
		Assert.True(Play.Shown("Shuriken"));

		Play.Do("touch TutTrap Hero", "click Tutorial fireFinishStep 3");
		Assert.Equal("100 / 100", Play.Text("PowerText"));
		Assert.True(Play.Shown("Bomb") && Play.Shown("NextButton"));
		Play.Do("touch TutTrap Hero", "click Tutorial fireFinishStep 4");
		Assert.True(Play.Shown("Blade"));
		Assert.True(Play.Shown("JumpButton"));

		// After the last step the tutorial moves to Game on its own within 15 seconds and records
		// that it was played.
		Play.Do("wait 15");
		Assert.Equal("Game", Play.SceneName);
		Assert.True(Config.isPlayedTutorial());
	}

	[Fact]
	public void TutorialIgnoresStaleReportsAndHoldsUntilTheTrap()
	{
		Play.Scene("Tutorial");
		// A repeated step-0 report does not skip ahead past the double-jump step.
		Play.Do("click Tutorial fireFinishStep 0", "click Tutorial fireFinishStep 0", "wait 2");
		Assert.Equal("Jump again in the air for a double jump", Play.Text("InfoText"));

		// Step 2 reported before the trap is touched does not advance, and neither does a stale
		// step-1 report after it; the shuriken appears only on step 2 once the trap has been
		// touched.
		Play.Do("click Tutorial fireFinishStep 1", "wait 2", "click Tutorial fireFinishStep 2", "wait 2");
		Assert.False(Play.Shown("Shuriken"));
		Assert.Equal("An enemy! Walk up and strike it with the sword", Play.Text("InfoText"));

		Play.Do("touch TutTrap Hero", "click Tutorial fireFinishStep 1");
		Assert.False(Play.Shown("Shuriken"));
		Play.Do("click Tutorial fireFinishStep 2");
		Assert.True(Play.Shown("Shuriken"));
	}
}
