/*
 * Drives the pause menu through keys, swipes and taps: Escape toggles the menu and blocks
 * movement, and its rows restart the game, adjust the volumes or quit. Touch input moves the
 * player and works the menu. The key sequences reach restart with one Down, the options with two
 * and quit with three.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void EscapeOpensAndClosesTheMenuWhichPausesPlay()
	{
		Play.Start();
		Play.Alone();
		int[] at = Play.Tile;
		Play.Keys("Escape");
		Assert.True(UI_Menu.Active());
		Play.Keys("Right", "Left");
		// Arrow keys pressed while the menu is open leave the player where they were.
		Assert.Equal(at, Play.Tile);
		Play.Keys("Escape");
		Assert.False(UI_Menu.Active());
		// Escape reopens the menu, and Return on its starting row closes it again.
		Play.Keys("Escape", "Return");
		Assert.False(UI_Menu.Active());
	}

	[Fact]
	public void RestartGivesANewGame()
	{
		Play.Start();
		UI_Hud.ManuallySetCacao(12);
		Play.Keys("Escape", "Down", "Return", "wait:5");
		Assert.False(UI_Menu.Active());
		Assert.Equal(0, UI_Hud.GetMoney());
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal(Play.Game.map.start, Play.Tile);
	}

	[Fact]
	public void OptionsStoreTheVolumes()
	{
		Play.Start();
		// Two Right presses in the options raise the music above half while the effects stay at
		// 0.5, and the second Escape returns to the main menu.
		Play.Keys("Escape", "Down", "Down", "Return", "Right", "Right", "Escape");
		Assert.True(UI_Menu.Active());
		Assert.True(SettingsManager.GetMusicVolume() > 0.5f);
		Assert.Equal(0.5f, SettingsManager.GetFxVolume());
		// The volumes are saved into the settings string at once, the music as m=.
		Assert.Contains("m=" + SettingsManager.GetMusicVolume(), SaveLoadHandler.GetSettings());
		Play.Keys("Return");
		// The label shows the floor of volume × 100, so 0.75 reads 75%.
		Assert.Contains("MUSIC VOLUME: " + Mathf.Floor(SettingsManager.GetMusicVolume() * 100) + "%", Example.Screen());
	}

	[Fact]
	public void QuitSavesAndEndsTheRun()
	{
		Play.Start();
		Play.Keys("Escape", "Down", "Down", "Down", "Return");
		Assert.True(Host.quitRequested);
		// Quitting requests an exit and writes save data that begins with "1;".
		Assert.StartsWith("1;", PlayerPrefs.GetString("savedata"));
	}

	[Fact]
	public void ASwipeMovesThePlayerLikeAKey()
	{
		Play.Start();
		Play.Alone();
		int[] from = Play.Tile;
		// Swipes right unless that tile collides, and left otherwise, and the swipe also switches
		// on touchscreen mode.
		string dir = Play.At(from[0] + 1, from[1]).collide ? "left" : "right";
		Play.Keys("swipe:" + dir);
		Assert.Equal(new[] { from[0] + (dir == "right" ? 1 : -1), from[1] }, Play.Tile);
		Assert.True(UI_Hud.TOUCHSCREEN);
	}

	[Fact]
	public void TapsOpenTheMenuAndChooseFromIt()
	{
		Play.Start();
		Play.Keys("click:16,16");
		Assert.True(UI_Menu.Active());
		Assert.Contains("ui_triangle x10:", Example.Screen());
		// A tap at (16,16) opened the menu with a colon in the ui_triangle label, and this tap at
		// (240,224) picks an entry that closes it.
		Play.Keys("click:240,224");
		Assert.False(UI_Menu.Active());
	}
}
