/*
 * Covers pause, the leaderboard, background scrolling and a set of basic scene objects. Board
 * skips play: it writes the run's score and wave into PlayerPrefs and loads the leaderboard
 * directly. Press taps each key for one frame, then releases it for one frame, so a key held
 * across frames is never read as repeated presses. Several tests seed or inspect the temporary
 * PlayerPrefs file that Play points the game at.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static void Board(int score)
	{
		PlayerPrefs.SetInt("runScore", score);
		PlayerPrefs.SetInt("runWave", 3);
		// The leaderboard reads runScore and runWave, so they must be set before the scene loads.
		Engine.Load("LeaderboardScene");
		Run("1");
	}

	// each key pressed and let go
	static void Press(params string[] keys)
	{
		foreach (var key in keys)
		{
			Run("1 " + key, "1");
		}
	}

	[Fact]
	public void EscapePausesAndResumesButNotAfterGameOver()
	{
		Game();
		Press("Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("PAUSED", Text("GameOver"));
		Press("Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("", Text("GameOver"));
		for (int i = 0; i < 4; i++)
		{
			Hit();
		}
		// After game over, Escape leaves the time scale at 1 and keeps the "GAME OVER" text.
		Press("Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("GAME OVER", Text("GameOver"));
	}

	[Fact]
	public void WhilePausedNoShotNoBombAndTimeStandsStill()
	{
		Game();
		Press("Escape");
		float time = Time.time;
		Run("20 Space UpArrow LeftShift");
		Assert.Equal(time, Time.time);
		Assert.Equal(0, Count("PlayerShot") + Count("MegaBomb"));
		// With the time scale at 0, neither time nor the ship moves, and Space and LeftShift
		// create nothing.
		Assert.Equal(5, Ship.transform.position.z);
	}

	[Fact]
	public void AGoodScoreTakesANameAndIsKept()
	{
		Game();
		Controller.score = 50;
		for (int i = 0; i < 4; i++)
		{
			Hit();
		}
		// Two hundred frames cover the delay from game over to the leaderboard.
		Run("200");
		Assert.Equal("50", Text("PlayerScoreScore"));
		// Up wraps A to Z and Space keeps it; Down steps A to B; the final Space keeps A, giving
		// "ZBA".
		Press("UpArrow", "Space", "DownArrow", "Space", "Space");
		Assert.Equal("ZBA", Text("PlayerScoreName"));
		Assert.Equal(50, PlayerPrefs.GetInt("score1"));
		Assert.Equal("ZBA", PlayerPrefs.GetString("name1"));
		Assert.Equal(1, PlayerPrefs.GetInt("wave1"));
		Assert.NotNull(Find("PressSpace"));
		Press("Space");
		// The start-up title load is the first occurrence, and this Space adds the second.
		Assert.Equal(2, log.ToString().Split("scene TitleScene").Length - 1);
	}

	[Fact]
	public void SavedEntriesShowAndAHigherScoreMovesThemDown()
	{
		// The file holds one tab-separated key and value per line.
		File.WriteAllLines(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), new[] { "score1\t50", "name1\tBOB", "wave1\t4", "score2\t30", "name2\tAMY", "wave2\t2" });
		Board(40);
		Assert.Equal("BOB", Text("Score1Name"));
		Assert.Equal("4", Text("Score1Wave"));
		// A score of 40 ranks between 50 and 30, so the player row takes place 2, the saved Score2
		// row is hidden, and AMY moves to row 3.
		Assert.Null(Find("Score2"));
		Assert.Equal("2", Text("PlayerScorePos"));
		Assert.Equal("AMY", Text("Score3Name"));
		Assert.Equal("30", Text("Score3Score"));
		// Empty places show "AAA" with a score of 0.
		Assert.Equal("AAA", Text("Score4Name"));
		Assert.Equal("0", Text("Score5Score"));
	}

	[Fact]
	public void AScoreOfNoneHidesTheRowAndShowsPressSpace()
	{
		// A score of 0 shows no entry row and goes straight to the Space prompt.
		Board(0);
		Assert.Null(Find("PlayerScore"));
		Assert.Equal("PRESS SPACE", Text("PressSpace"));
	}

	[Fact]
	public void TheLetterWrapsBothWays()
	{
		Board(10);
		// Up from A wraps back to Z, and Down from Z wraps to A.
		Press("UpArrow");
		Assert.Equal("Z", Text("PlayerScoreName"));
		Press("DownArrow");
		Assert.Equal("A", Text("PlayerScoreName"));
	}

	[Fact]
	public void DeleteClearsTheSavedScores()
	{
		PlayerPrefs.SetInt("score1", 50);
		Board(10);
		Press("Delete");
		Assert.Equal(0, PlayerPrefs.GetInt("score1") + PlayerPrefs.GetInt("score2"));
		// The scores are removed from the file as well as from memory.
		Assert.DoesNotContain("score", File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
	}

	[Fact]
	public void BackgroundsScroll()
	{
		var material = Find("Background").GetComponent<Renderer>().sharedMaterial;
		Run("50");
		// On the title, the texture offset advances 0.1 in 50 frames.
		Assert.Equal(0.1f, material.GetTextureOffset("_MainTex").x, 3);
		Game();
		var background = Find("Background").transform;
		Run("748");
		Assert.InRange(background.position.z, 10, 12);
		// In play, the background's z repeats every 30 units from 10 at two units per second; 748
		// frames land inside the 10 to 12 range.
		Assert.Equal(10 + Mathf.Repeat(Time.time * 2, 30), background.position.z, 3);
	}

	[Fact]
	public void ADisabledBackgroundGetsItsOffsetBack()
	{
		var background = Find("Background");
		Run("50");
		background.SetActive(false);
		// The offset is set on the shared material, so disabling the object must put it back to 0.
		Assert.Equal(0, background.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x);
	}

	[Fact]
	public void TheKitMovesSpinsFiresAndRemoves()
	{
		Game();
		var gc = Controller;
		// With a yaw of 90 the enemy shot travels along +x at 8; starting at x 28, it is gone
		// within 10 frames.
		var shot = Put(gc.easyEnemy.GetComponent<EnemyBehaviour>().shot, 28, 15, 90);
		var blast = Put(gc.hazard.GetComponent<DestroyByContact>().explosion, 3, 15);
		var pickup = Put(Find("GameController").GetComponent<SpawnPowerups>().shield, 20, 10);
		var hard = Put(gc.hardEnemy, 20, 19, 180);
		// Disabling the behaviour keeps the hard enemy from turning or firing.
		hard.GetComponent<EnemyBehaviour>().enabled = false;
		Run("1 Space", "1");
		Assert.Equal(20, GameObject.FindGameObjectWithTag("PlayerShot").GetComponent<Rigidbody>().velocity.z, 3);
		Assert.Equal(8, shot.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.NotEqual(0, Find("Asteroid(Clone)").GetComponent<Rigidbody>().angularVelocity.y);
		Assert.NotEqual(0, pickup.GetComponent<Rigidbody>().angularVelocity.y);
		Run("10");
		Assert.True(shot == null);
		Run("90");
		Assert.True(blast == null);
		Run("30");
		Assert.Equal(3, Count("EnemyShot"));
	}
}
