using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WeaponTests
{
	[Fact]
	public void PowerByTagFollowsTheStoredLevel()
	{
		PlayerPrefs.DeleteAll();
		SecurePlayerPrefs.SetInt("player_sword_level", 1);
		var weapons = new GameObject("WeaponManager").AddComponent<WeaponManager>();
		weapons.swordPowers = new[] { 10, 25 };
		Engine.RunFrame(0.02f);

		Assert.Equal(25, weapons.getPowerByTag("ninja_weapon_hand"));
	}
}
