/*
 * Checks that the title shows asteroids without the HUD, and that Space, not UpArrow, loads a game
 * at wave 1.
 */
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void SpaceStartsTheGame()
	{
		Run("50", "1 UpArrow");
		Assert.Equal(5, Count("Asteroid"));
		Assert.Contains("t=0.82 PressSpace:  ", log.ToString());
		Assert.Null(Find("ScoreText"));
		Run("1 Space", "10");
		Assert.Contains("scene GameScene", log.ToString());
		Assert.Equal("SCORE: 0", Text("ScoreText"));
		Assert.Equal("WAVE: 1", Text("WaveText"));
	}
}
