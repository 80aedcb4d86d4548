/*
 * Follows a launch from the intro into level 1, then checks that a key press moves the player one
 * tile and that a collide tile stops the move.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheIntroLeadsIntoTheGame()
	{
		Example.output = System.IO.TextWriter.Null;
		Example.Launch(1, null, null);
		Example.Step("wait:5");
		Assert.IsType<IntroLogo>(CRSceneManager.currentScene);
		Example.Step("wait:200");
		Assert.IsType<GameManager>(CRSceneManager.currentScene);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Contains("actor_player", Example.Screen());
		Assert.Contains("ui_menubutton", Example.Screen());
	}

	[Fact]
	public void AMoveTakesThePlayerOneTile()
	{
		Play.Start();
		Play.Alone();
		int[] from = Play.Tile;
		// Goes right when that tile is open and left otherwise, so the test does not depend on the
		// level's layout.
		string key = !Play.At(from[0] + 1, from[1]).collide ? "Right" : "Left";
		int dx = key == "Right" ? 1 : -1;
		Play.Keys(key);
		Assert.Equal(new[] { from[0] + dx, from[1] }, Play.Tile);
	}

	[Fact]
	public void AWallRefusesTheMove()
	{
		Play.Start();
		Play.Alone();
		// Up raises y, so this climbs until the tile above collides, using at most 20 presses.
		for (int i = 0; i < 20 && !Play.At(Play.Tile[0], Play.Tile[1] + 1).collide; i++)
		{
			Play.Keys("Up");
		}
		int[] at = Play.Tile;
		Assert.True(Play.At(at[0], at[1] + 1).collide);
		Play.Keys("Up");
		Assert.Equal(at, Play.Tile);
	}
}
