/*
 * Checks enemy behaviour in the Game scene by driving frames with Play commands and reading the
 * enemy's transform, its Animator triggers and the playing sounds. The walking enemy must reach
 * the hero, face it, attack with a sound, take a hit and attack again, and stop attacking once the
 * run ends. The ranged enemy must choose attack1 at a middle distance, attack0 up close and
 * neither when far away.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void WalkingEnemyWalksToTheHeroAndAttacksOnlyWhilePlaying()
	{
		// A fixed seed makes enemy placement and timing repeat from run to run, so the position
		// range below holds.
		Random.InitState(3);
		Play.Scene("Game");
		var enemy = Play.Find("Enemy");
		var anim = enemy.GetComponent<Animator>();
		Play.Do("wait 10");

		Assert.InRange(enemy.transform.position.x, 0.5f, 2f);
		Assert.Equal(-1, enemy.transform.localScale.x);
		Assert.Contains("attack0", anim.triggers);
		Assert.Contains("EnemyAttack", Play.Sounds());
		// Forcing the attack state and waiting 0.1 s checks that the enemy does not overwrite an
		// animation state that is already running.
		anim.state = "attack0";
		Play.Do("wait 0.1");
		Assert.Equal("attack0", anim.state);

		enemy.GetComponent<EnemyWalking>().aheadAttackDistance = 5;
		enemy.transform.localScale = new Vector3(1, 1, 1);
		// Clearing the triggers means the later asserts only see triggers fired after the hit.
		anim.triggers = "";
		Play.Do("click Enemy hurtMeEffect");
		Assert.Equal(2.3f, enemy.transform.position.x, 0.5f);
		Assert.True(Play.Shown("HitEffect"));
		Play.Do("wait 1.4");
		Assert.Equal("hurt", anim.triggers);
		Play.Do("wait 2.6");
		Assert.Contains("attack0", anim.triggers);
		Assert.Equal(-1, enemy.transform.localScale.x);

		// After endGame the enemy must fire no triggers at all, even over 3 s.
		Play.Do("click GameManager endGame 0");
		anim.triggers = "";
		Play.Do("wait 3");
		Assert.Equal("", anim.triggers);
	}

	[Fact]
	public void RangedEnemyPicksItsAttackByDistance()
	{
		Play.Scene("Game");
		var enemy = Play.Find("Enemy1");
		var anim = enemy.GetComponent<Animator>();

		enemy.transform.position = new Vector3(100, 0, 0);
		Play.Do("wait 3");
		Assert.Equal("", anim.triggers);

		enemy.transform.position = new Vector3(5, 0, 0);
		Play.Do("wait 3");
		Assert.Contains("attack1", anim.triggers);
		Assert.DoesNotContain("attack0", anim.triggers);

		anim.triggers = "";
		enemy.transform.position = new Vector3(1, 0, 0);
		Play.Do("wait 3");
		Assert.Contains("attack0", anim.triggers);
		Assert.DoesNotContain("attack1", anim.triggers);
	}
}
