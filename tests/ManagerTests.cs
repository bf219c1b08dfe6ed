/*
 * Covers SoundManager music and effect playback and WeaponManager's power values. Play.Sounds
 * lists the clips of the playing AudioSources on the sound manager, music first, so the asserts
 * can read both which clip each source holds and the order of the sources. Stored levels are
 * seeded in SecurePlayerPrefs before a scene load that keeps the prefs.
 */
using UnityEngine;
using Xunit;

public class ManagerTests
{
	[Fact]
	public void SoundPlaysTheMusicOfEachPlaceAndKeepsItsSwitches()
	{
		Config.currentLevel = 4;
		Play.Scene("Game");
		Assert.Equal("bgMusics1", Play.Sounds());
		Play.Do("click SoundManager playBossMusic");
		Assert.Equal("bgBosses0", Play.Sounds());
		Play.Do("click SoundManager playTitleMusic", "click SoundManager setMusicOn 0", "click SoundManager setSoundOn 0");
		Assert.Equal("", Play.Sounds());

		// The title scene is loaded with the prefs kept, so the music and sound switches turned
		// off in the Game scene are still off there.
		Play.Scene("Title", true);
		Play.Do("click QuitBox ClickNo", "click SoundManager playTitleMusic");
		Assert.Equal("", Play.Sounds());
		Play.Do("click SoundManager setMusicOn 1");
		Assert.Equal("bgMusics1", Play.Sounds());
	}

	[Fact]
	public void SoundEffectsGoRoundFiveSourcesAndMoveOnWhileMuted()
	{
		Play.Scene("Title");
		Play.Do("click SoundManager playTouch", "click SoundManager playCoin", "click SoundManager playJump",
			"click SoundManager playLand", "click SoundManager playArrow", "click SoundManager playHeroHu");
		// Six effects go round five sources: heroHu takes the first slot back from touch, and the
		// next slot to use is the second.
		Assert.Equal("heroHu coinSound jump landSound arrow", Play.Sounds());

		Play.Do("click SoundManager setSoundOn 0", "click SoundManager playTouch", "click SoundManager setSoundOn 1", "click SoundManager playDragonRecall");
		// The muted touch still uses up the second slot, leaving coinSound playing, so
		// dragonRecall lands in the third slot in place of jump.
		Assert.Equal("heroHu coinSound dragonRecall landSound arrow", Play.Sounds());

		Play.Do("click SoundManager playWalk");
		Assert.True(Play.Get<AudioSource>("soundStepSource").isPlaying);
	}

	[Fact]
	public void WeaponPowerFollowsTheStoredLevels()
	{
		PlayerPrefs.DeleteAll();
		SecurePlayerPrefs.SetInt("player_sword_level", 2);
		SecurePlayerPrefs.SetInt("player_skill2_level", 1);
		SecurePlayerPrefs.SetInt("power_restore_level", 2);
		Play.Scene("Game", true);
		var weapons = WeaponManager.instance;

		// Sword level 2 gives the hand power 20, skill2 level 1 gives 40, and the bullet's damage
		// equals the hand power.
		Assert.Equal(20, weapons.getPowerByTag("ninja_weapon_hand"));
		Assert.Equal(40, weapons.getPowerByTag("ninja_weapon_skill2_prepare"));
		Assert.Equal(3, weapons.getPowerRestoreStepCurrent());
		Assert.Equal(20, Play.Get<NinjaBullet>("Bullet").getDamage());
	}

	[Fact]
	public void SkillLevelsOnlyRiseAndUnknownTagsHitForTen()
	{
		Play.Scene("Game");
		var weapons = WeaponManager.instance;
		weapons.setSkill3Level(2);
		// A lower skill3 level is ignored, both in memory and in the stored pref.
		weapons.setSkill3Level(1);

		Assert.Equal(2, weapons.getSkill3Level());
		Assert.Equal(2, SecurePlayerPrefs.GetInt("player_skill3_level", 0));
		Assert.Equal(60, weapons.getPowerByTag("ninja_weapon_skill3"));
		// A tag with no weapon entry falls back to 10.
		Assert.Equal(10, weapons.getPowerByTag("arrow"));
	}
}
