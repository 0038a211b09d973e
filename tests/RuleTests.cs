/*
 * Checks the game's numeric rules by setting controller and ship fields directly and reading back
 * counts. The rules covered are wave contents, protection, extra lives, shields, powerup timing
 * and bomb limits. The wave table loops within one game, so each row starts from the field that
 * Clear leaves behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void EachWaveBringsWhatItsNumberSays()
	{
		Game();
		var gc = Controller;
		// Each row gives a wave, its asteroid, easy-enemy and hard-enemy counts, a boss name
		// (empty for none) and the expected bomb count.
		foreach (var (wave, asteroids, easy, hard, boss, bombs) in new[] { (2, 2, 1, 0, "", 1), (3, 3, 0, 1, "", 2), (4, 4, 2, 0, "", 2),
			(5, 5, 1, 1, "", 2), (6, 0, 0, 0, "Boss(Clone)", 3), (9, 5, 0, 1, "", 3), (10, 0, 0, 0, "SecondBossTwo(Clone)", 3) })
		{
			gc.waveCounter = wave - 1;
			Clear();
			Run("1");
			Assert.Equal("WAVE: " + wave, Text("WaveText"));
			Assert.Equal(asteroids, Named("Asteroid(Clone)"));
			Assert.Equal(easy, Named("Enemy(Clone)"));
			Assert.Equal(hard, Named("HardEnemy(Clone)"));
			Assert.True(boss == "" || Named(boss) == 1);
			Assert.Equal(bombs, Controls.megaBombAmmo);
		}
	}

	[Fact]
	public void AProtectedShipTakesNoHarm()
	{
		Game();
		Controls.invincible = true;
		Put(Controller.hazard, 14, 5);
		// While protected, neither the asteroid nor the enemy shot costs a life, and the shot is
		// not consumed.
		Put(Controller.easyEnemy.GetComponent<EnemyBehaviour>().shot, 14, 5);
		Run("2");
		Assert.Equal(3, Controller.lives);
		Assert.Equal(0, Named("Player(Clone)"));
		Assert.Equal(1, Named("EnemyShot(Clone)"));
	}

	[Fact]
	public void AnExtraLifeCountsOnlyBelowThree()
	{
		Game();
		// At full lives, an extra life changes nothing and shows no banner.
		Controller.getPowerup(true, false, false, false);
		Assert.Equal(3, Controller.lives);
		Assert.Equal("", Text("PowerupText"));
		Hit();
		Controller.getPowerup(true, false, false, false);
		Assert.Equal(3, Controller.lives);
		Assert.Equal("EXTRA LIFE", Text("PowerupText"));
		Assert.True(Find("LifeCounter3").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void OneEnergyShieldAtATimeTakesAnAsteroid()
	{
		Game();
		Run("100");
		Controller.getPowerup(false, false, false, true);
		// A second shield while one is active does not add another.
		Controller.getPowerup(false, false, false, true);
		Assert.Equal(1, Count("EnergyShield"));
		Assert.Equal("ENERGY SHIELD", Text("PowerupText"));
		Run("20 UpArrow");
		Assert.Equal(Ship.transform.position.z, GameObject.FindGameObjectWithTag("EnergyShield").transform.position.z, 3);
		// The asteroid is placed 1.5 to the side, touching the shield; the shield takes it,
		// scoring 5 and costing no life.
		Put(Controller.hazard, Ship.transform.position.x + 1.5f, Ship.transform.position.z);
		Run("2");
		Assert.Equal(0, Count("EnergyShield"));
		Assert.Equal("SCORE: 5", Text("ScoreText"));
		Assert.True(Controls.invincible);
		Assert.Equal(3, Controller.lives);
	}

	[Fact]
	public void AtFullLivesNoHealthComesAndEverySixthIsMegaShot()
	{
		Game();
		Controller.lives = 3;
		Controls.invincible = true;
		Controls.blinkDuration = -1000;
		// At one powerup per 750 frames, 4,501 frames yield six. None is picked up, so all six
		// remain, and the sixth is MegaShot.
		Run("4501");
		var names = GameObject.FindGameObjectsWithTag("Powerup").Select(p => p.name).ToList();
		Assert.Equal(6, names.Count);
		Assert.DoesNotContain("Health(Clone)", names);
		Assert.Equal("MegaShot(Clone)", names.Last());
	}

	[Fact]
	public void NoBombWhenNoneIsLeftOrTooSoon()
	{
		Game();
		Controls.AddBombAmmo();
		// The second press comes one frame after the first and drops no bomb.
		Run("1 LeftShift", "1", "1 LeftShift", "100");
		Assert.Equal(1, Controls.megaBombAmmo);
		// The last press, with no ammo left, drops nothing.
		Run("30", "1 LeftShift", "130", "1 LeftShift", "1");
		Assert.Equal(0, Controls.megaBombAmmo);
		Assert.Null(Find("MegaBomb(Clone)"));
	}
}
