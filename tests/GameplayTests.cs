/*
 * Plays wave-one gameplay frame by frame from the start of a game and checks the results through
 * tags, names, HUD text and ship fields. The scenarios cover ship movement and wrapping, shot
 * lifetime and hits, wave advance, enemy fire, game over, powerups and the mega bomb. Objects are
 * placed with Put, and the ship is killed with Hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : Play
{
	[Fact]
	public void UpPushesAlongTheNoseAndTheFieldWraps()
	{
		Game();
		var engine = Find("Engine").GetComponent<ParticleSystem>();
		// The ship starts at x 14, z 5; holding up pushes it along its nose, which points toward
		// +z, so only z grows.
		Run("50 UpArrow");
		Assert.True(engine.isPlaying);
		Assert.True(Ship.transform.position.z > 5.2f);
		Assert.Equal(14, Ship.transform.position.x, 3);
		// Fifteen frames of turning leave the nose facing +x. Up is released, so the engine
		// particles stop.
		Run("15 RightArrow");
		Assert.False(engine.isPlaying);
		Assert.Equal(1, Ship.transform.forward.x, 3);
		Ship.transform.position = new Vector3(14, 0, 19.9f);
		Run("10");
		// From z 19.9, ten frames carry the ship past the top edge, and it reappears near z 0.
		Assert.InRange(Ship.transform.position.z, 0, 1);
	}

	[Fact]
	public void ShotsLiveBrieflyAndBreakAsteroidsAndEnemies()
	{
		Game();
		Run("20 Space");
		Assert.Equal(2, Count("PlayerShot"));
		Run("35");
		// One of the two shots has expired after 35 more frames.
		Assert.Equal(1, Count("PlayerShot"));
		Put(Controller.easyEnemy, 14, 9);
		Run("1 Space", "20");
		// The enemy at z 9 sits in line with the ship's nose, so one shot kills it for 10 points.
		Assert.Equal("SCORE: 10", Text("ScoreText"));
		Assert.Equal(0, Named("Enemy(Clone)"));
		Put(Controller.hazard, 14, 9);
		Run("1 Space", "20");
		Assert.Equal("SCORE: 15", Text("ScoreText"));
		// The asteroid adds 5 points, making 15, and breaks into two small asteroids.
		Assert.Equal(2, Named("SmallAsteroid(Clone)"));
	}

	[Fact]
	public void ClearingTheFieldBringsTheNextWave()
	{
		Game();
		Run("100");
		// The protection from the start of the game has worn off by frame 100; a new wave turns it
		// on again and hides the ship.
		Assert.False(Controls.invincible);
		Clear();
		Run("1");
		Assert.Equal("WAVE: 2", Text("WaveText"));
		Assert.Equal(2, Named("Asteroid(Clone)"));
		Assert.Equal(1, Named("Enemy(Clone)"));
		Assert.True(Controls.invincible);
		Assert.False(Ship.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void EnemiesAimAndTheirShotsDestroyTheShip()
	{
		Game();
		var enemy = Put(Controller.hardEnemy, 14, 12);
		Run("40");
		// The enemy is placed above the ship and turns to face -z, toward it.
		Assert.Equal(-1, enemy.transform.forward.z, 3);
		Assert.True(Count("EnemyShot") >= 2);
		Run("100");
		// The enemy's shots cost one life, 3 to 2, and one new ship is spawned.
		Assert.Equal(2, Controller.lives);
		Assert.Equal(1, Named("Player(Clone)"));
	}

	[Fact]
	public void LosingTheLastLifeEndsTheGame()
	{
		Game();
		Controller.score = 20;
		Hit();
		Assert.Equal(2, Controller.lives);
		Assert.True(Controls.invincible);
		Assert.False(Find("LifeCounter3").GetComponent<MeshRenderer>().enabled);
		Hit();
		Hit();
		Assert.Equal(0, Controller.lives);
		Hit();
		// The fourth hit, at zero lives, removes the ship and shows the final score.
		Assert.Null(Ship);
		Assert.Equal("GAME OVER", Text("GameOver"));
		Assert.Equal("FINAL SCORE: 20", Text("FinalScore"));
		Assert.Equal("", Text("ScoreText"));
		Assert.Equal(20, PlayerPrefs.GetInt("runScore"));
		Run("190");
		Assert.DoesNotContain("LeaderboardScene", log.ToString());
		Run("10");
		// The leaderboard loads between 190 and 200 frames after game over.
		Assert.Contains("scene LeaderboardScene", log.ToString());
	}

	[Fact]
	public void PowerupsComeAndTheirEffectsWearOff()
	{
		Game();
		Controller.lives = 99;
		Run("750");
		// The first powerup has arrived within 750 frames.
		Assert.Equal(1, Count("Powerup"));
		Put(Find("GameController").GetComponent<SpawnPowerups>().tripleshot, Ship.transform.position.x, Ship.transform.position.z);
		Run("2");
		Assert.True(Find("GameController").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("TRIPLE SHOT", Text("PowerupText"));
		Run("1 Space");
		Assert.Equal(3, Count("PlayerShot"));
		Run("125");
		// The banner clears after 125 frames, but triple shot lasts up to 250 frames longer.
		Assert.Equal("", Text("PowerupText"));
		Run("250");
		Assert.False(Controls.tripleShotActive);
	}

	[Fact]
	public void TheMegaBombClearsTheField()
	{
		Game();
		Run("100");
		Put(Controller.easyEnemy, 3, 15);
		Run("1 LeftShift", "1");
		Assert.Equal("SCORE: 15", Text("ScoreText"));
		Assert.Equal(0, Named("Asteroid(Clone)") + Count("Enemy"));
		Assert.False(Find("BombCounter1").GetComponent<MeshRenderer>().enabled);
		Assert.True(Controls.invincible);
		Run("50");
		// The bomb grows past scale 30 and is removed within 100 frames.
		Assert.True(Find("MegaBomb(Clone)").transform.localScale.x > 30);
		Run("50");
		Assert.Null(Find("MegaBomb(Clone)"));
	}
}
