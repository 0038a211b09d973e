/*
 * Drives the boss waves through frame commands and checks what the player sees. BossWave loads a
 * chosen wave and runs one frame so the boss appears. Until waits for a condition by stepping
 * frames. Each test then reads and sets boss fields directly: it forces health to zero to skip a
 * fight, or moves the ship onto a firing boss.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
	// the boss wave from a cleared field, with lives to spare
	static void BossWave(int wave)
	{
		Game();
		// 99 lives keep stray hits during long runs from ending the game.
		Controller.lives = 99;
		// Clear advances the counter by one, so this lands exactly on the requested wave.
		Controller.waveCounter = wave - 1;
		Clear();
		Run("1");
	}

	static bool Until(System.Func<bool> done)
	{
		// Gives up after 1,500 frames, so a condition that never holds fails the test instead of
		// hanging it.
		for (int i = 0; i < 1500 && !done(); i++)
		{
			Run("1");
		}
		// This re-checks the condition rather than returning true, so a timeout reports false.
		return done();
	}

	[Fact]
	public void TheBossComesFiresTakesHitsAndDies()
	{
		BossWave(6);
		var boss = Find("Boss(Clone)");
		var health = boss.GetComponent<BossHealth>();
		Run("200");
		// Split returns one more piece than there are matches, so subtracting one counts how often
		// the banner text was logged.
		Assert.Equal(3, log.ToString().Split("BossWave: BOSS WAVE").Length - 1);
		Assert.Equal(12.5f, boss.transform.position.z, 1);
		Assert.True(boss.GetComponent<BossBehaviour>().firing);
		Run("50");
		Assert.True(Count("EnemyShot") >= 8);
		Run("1 Space");
		Assert.True(Until(() => health.model.GetComponent<Renderer>().material == health.hitMat));
		// One shot takes health from the 25 seen in ABossIgnoresShotsUntilItFires down to 24.
		Assert.Equal(24, health.health);
		health.health = 0;
		Run("20");
		var camera = Find("Main Camera").transform;
		Assert.NotEqual(13.5f, camera.position.x);
		Run("170");
		Assert.Null(Find("Boss(Clone)"));
		Assert.Equal("SCORE: 100", Text("ScoreText"));
		Assert.Equal("WAVE: 7", Text("WaveText"));
		Assert.Equal(13.5f, camera.position.x);
	}

	[Fact]
	public void TheTwinsSweepFireTheBigLaserAndFightOnAlone()
	{
		BossWave(10);
		var one = Find("SecondBoss(Clone)").GetComponent<BossBehaviour>();
		var two = Find("SecondBossTwo(Clone)").GetComponent<BossBehaviour>();
		Run("200");
		Assert.True(one.firing && two.firing);
		Assert.InRange(one.transform.position.x, 3, 3.1f);
		Assert.InRange(two.transform.position.x, 23.9f, 24);
		Run("50");
		Assert.True(Count("EnemyShot") > 0);
		Assert.True(Until(() => one.bigLaser.activeSelf));
		Run("2");
		Assert.False(one.firing || two.firing || two.bigLaser.activeSelf);
		// With both twins alive and the laser on, the speed reads 0.1; after the partner dies it
		// rises to 0.15.
		Assert.Equal(0.1f, one.boss2Speed);
		Assert.True(Until(() => !one.bigLaser.activeSelf));
		Assert.True(one.firing && two.firing);
		two.GetComponent<BossHealth>().health = 0;
		Run("200");
		Assert.Null(Find("SecondBossTwo(Clone)"));
		Assert.Equal(0.15f, one.boss2Speed);
		Assert.Equal("SCORE: 75", Text("ScoreText"));
	}

	[Fact]
	public void ABossIgnoresShotsUntilItFires()
	{
		BossWave(6);
		var boss = Find("Boss(Clone)");
		// The shot is placed on the boss before it starts firing, so the health stays at 25 and
		// the shot survives.
		Put(Controls.shot, 14, 22);
		Run("5");
		Assert.Equal(25, boss.GetComponent<BossHealth>().health);
		Assert.Equal(1, Count("PlayerShot"));
	}

	[Fact]
	public void TheMegaBombHurtsOnlyAFiringBoss()
	{
		BossWave(6);
		var health = Find("Boss(Clone)").GetComponent<BossHealth>();
		// A bomb dropped before the boss fires leaves health at 25; once it fires, a bomb takes 5,
		// leaving 20.
		Run("1 LeftShift", "200");
		Assert.Equal(25, health.health);
		Controls.AddBombAmmo();
		Run("1 LeftShift", "1");
		Assert.Equal(20, health.health);
	}

	[Fact]
	public void AFiringBossDestroysAnUnprotectedShip()
	{
		BossWave(6);
		Run("200");
		Controls.invincible = false;
		Ship.transform.position = new Vector3(14, 0, 11);
		Run("1");
		Assert.Equal(98, Controller.lives);
		Assert.Equal(1, Named("Player(Clone)"));
		// The replacement ship is expected at x 15, z 10.
		Assert.Equal(15, Ship.transform.position.x);
		Assert.Equal(10, Ship.transform.position.z);
	}

	[Fact]
	public void ATwinWhosePartnerDiesInTheLaserAttackFightsAlone()
	{
		BossWave(10);
		var one = Find("SecondBoss(Clone)").GetComponent<BossBehaviour>();
		Assert.True(Until(() => one.bigLaser.activeSelf));
		// Killing the partner mid-laser must end the laser and return the survivor to normal fire
		// at rate 0.5.
		Find("SecondBossTwo(Clone)").GetComponent<BossHealth>().health = 0;
		Run("2");
		Assert.False(one.bigLaser.activeSelf);
		Assert.True(one.firing);
		Assert.Equal(0.5f, one.transform.GetChild(1).GetComponent<BossLaserScript>().fireRate);
	}
}
