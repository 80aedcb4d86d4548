/*
 * Covers how a run ends and starts again. Death records the killer, the level and the score and
 * hides the HUD, and Return builds a new GameManager with money, key, score and position reset.
 * Picking up the orb wins and saves the infinite-mode flag, the orb level's map depends on that
 * flag, and the tutorial moves through its steps. The tests change static state on GameManager,
 * UI_Hud and SettingsManager.
 */
using UnityEngine;
using Xunit;

public class EndTests
{
	[Fact]
	public void DeathEndsTheRunWithTheKillerLevelAndScore()
	{
		Play.Start();
		GameManager.score = 7;
		Play.Die();
		Assert.NotNull(GameManager.gameOver);
		// After a death the current level reads -1, while gameOver holds the end state.
		Assert.Equal(-1, GameManager.currentLevel);
		string screen = Example.Screen();
		Assert.Contains("Killed By Axolotl On Level 1", screen);
		Assert.Contains("SCORE: 7", screen);
		Assert.DoesNotContain("ui_triangle", screen);
		Assert.DoesNotContain("ui_menubutton", screen);
	}

	[Fact]
	public void ReturnAfterDeathStartsLevelOneAfresh()
	{
		GameManager first = Play.Start();
		UI_Hud.ManuallySetCacao(30);
		UI_Hud.AddKey();
		// Saving here writes the cacao and the key, so the checks below show that the new run
		// after death does not bring them back.
		GameManager.SavdedGame();
		Play.Die();
		Play.Keys("Return", "wait:5");
		Assert.NotSame(first, Play.Game);
		Assert.Null(GameManager.gameOver);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal(10, Play.Player.HP);
		Assert.Equal(0, UI_Hud.GetMoney());
		Assert.False(UI_Hud.HasKey());
		Assert.Equal(0, GameManager.score);
		Assert.Equal(Play.Game.map.start, Play.Tile);
		Assert.Contains("ui_triangle x10", Example.Screen());
	}

	[Fact]
	public void TheOrbWinsAndUnlocksInfiniteMode()
	{
		Play.Start();
		Play.Alone();
		Assert.False(SettingsManager.InfiniteModeEnabled());
		int[] t = Play.Tile;
		Item orb = CRMasterGenerator.GetItemByString("item_orb");
		orb.gamePosition = new[] { t[0], t[1] };
		ActorManager.AddItemDrop(orb);
		// The orb lies on the player's tile, so Return takes it, and the win and the unlock follow
		// within 60 frames.
		Play.Keys("Return", "wait:60");
		Assert.Same(Play.Player, GameManager.win);
		Assert.True(SettingsManager.InfiniteModeEnabled());
		// The settings string records the unlock as i=1.
		Assert.Contains("i=1", SaveLoadHandler.GetSettings());
		Assert.Contains("YOU HAVE SAVED YOUR LOVED ONE!", Example.Screen());
		Play.Keys("Return", "wait:60");
		Assert.Null(GameManager.win);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Contains("Infinite Mode Unlocked!", Example.Screen());
	}

	[Fact]
	public void TheOrbLiesOnItsLevelUnlessInInfiniteMode()
	{
		GameManager game = Play.Start();
		// Starting one level below orbLevel and taking the stairs lands on the orb level, whose
		// map has no exit and has the orb among its tile loot.
		GameManager.currentLevel = GameManager.orbLevel - 1;
		UI_Hud.AddKey();
		Play.Alone();
		Play.StepOnto(game.map.exitTile.position[0], game.map.exitTile.position[1]);
		Example.Step("wait:60");
		Assert.Equal(GameManager.orbLevel, GameManager.currentLevel);
		Assert.Null(game.map.exitTile);
		Assert.Contains(System.Linq.Enumerable.Cast<TileData>(game.map.tiles), t => t.loot != null && t.loot.isOrb);

		// With infinite mode on, the orb level keeps an exit and the stairs lead on to orbLevel +
		// 1. The flag is switched off again at the end because SettingsManager holds it outside
		// this test.
		SettingsManager.SetInfiniteMode(true);
		GameManager.currentLevel = GameManager.orbLevel - 1;
		game.NewGame();
		GameManager.currentLevel = GameManager.orbLevel;
		UI_Hud.AddKey();
		Play.Alone();
		Play.StepOnto(game.map.exitTile.position[0], game.map.exitTile.position[1]);
		Example.Step("wait:60");
		Assert.Equal(GameManager.orbLevel + 1, GameManager.currentLevel);
		Assert.NotNull(game.map.exitTile);
		SettingsManager.SetInfiniteMode(false);
	}

	[Fact]
	public void TheTutorialTellsTheStoryThenThePickUpKey()
	{
		Play.Start();
		Assert.Contains("This desecrated temple's treasure", Example.Screen());
		Play.Alone();
		Item knife = CRMasterGenerator.GetItemByString("item_sword");
		knife.gamePosition = new[] { Play.Tile[0] + 1, Play.Tile[1] };
		ActorManager.AddItemDrop(knife);
		// Stepping onto the sword's tile moves the tutorial to step 2, which prompts ENTER, and
		// taking the sword shows the closing praise.
		Play.Keys("Right", "wait:20");
		Assert.Equal(2, GameManager.tutorial);
		Assert.Contains("label \"ENTER\"", Example.Screen());
		Play.Keys("Return", "wait:30");
		Assert.Contains("GOOD WORK! NOW VENTURE FURTHER!", Example.Screen());
	}
}
