/*
 * Checks that a run and the settings survive a restart, that a new game removes the save, and how
 * actor records are read. Play.Start makes a new temporary prefs directory unless it is given one.
 * Passing the first launch's directory to a second Start relaunches against the same saved data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void AQuitRunContinuesWhereItWasLeft()
	{
		// Seed 3 here and seed 99 on relaunch: with different seeds, an equal map can only have
		// come from the save.
		GameManager first = Play.Start(3);
		string prefs = Play.prefs;
		CRActor p = Play.Player;
		p.HP = 6;
		p.armor = CRMasterGenerator.GetItemByString("item_shield");
		p.armor.GetArmor().value = 1;
		p.potion = CRMasterGenerator.GetItemByString("item_potion_grey");
		p.SetWeapon(CRMasterGenerator.GetItemByString("item_spear"));
		p.GetWeapon().GetWeapon().onFire = true;
		UI_Hud.ManuallySetCacao(23);
		UI_Hud.AddKey();
		GameManager.score = 40;
		Item ground = CRMasterGenerator.GetItemByString("item_sword");
		ground.gamePosition = new[] { Play.Tile[0], Play.Tile[1] };
		ActorManager.AddItemDrop(ground);
		// Turns each tile's collide flag into '#' or '.', in the array's own element order, giving
		// a map fingerprint to compare after relaunch.
		string map = string.Join("", first.map.tiles.Cast<TileData>().Select(t => t.collide ? "#" : "."));
		// Skip(1) drops index 0, the player; each enemy becomes its spawn key, x, y and HP.
		string enemies = string.Join(" ", ActorManager.GetActorsList().Skip(1).Select(a => a.spawnstring + a.gamePosition[0] + "," + a.gamePosition[1] + "," + a.HP));
		int[] tile = Play.Tile;
		// These keys end the first session; nothing is saved by hand, so every later check rests
		// on what they trigger.
		Play.Keys("Escape", "Down", "Down", "Down", "Return");

		GameManager second = Play.Start(99, null, prefs);
		Assert.NotSame(first, second);
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal(map, string.Join("", second.map.tiles.Cast<TileData>().Select(t => t.collide ? "#" : ".")));
		Assert.Equal(tile, Play.Tile);
		p = Play.Player;
		Assert.Equal(6, p.HP);
		Assert.Equal("item_spear", p.GetWeapon().spawn);
		Assert.True(p.GetWeapon().GetWeapon().onFire);
		Assert.Equal(1, p.armor.GetArmor().value);
		Assert.Equal("item_potion_grey", p.potion.spawn);
		Assert.Equal(23, UI_Hud.GetMoney());
		Assert.True(UI_Hud.HasKey());
		Assert.Equal(40, GameManager.score);
		Assert.Equal("item_sword", GameManager.GetItemAtSpot(tile[0], tile[1]).spawn);
		Assert.Equal(enemies, string.Join(" ", ActorManager.GetActorsList().Skip(1).Select(a => a.spawnstring + a.gamePosition[0] + "," + a.gamePosition[1] + "," + a.HP)));
	}

	[Fact]
	public void ANewGameClearsTheSave()
	{
		Play.Start();
		GameManager.SavdedGame();
		Assert.True(SaveLoadHandler.HasSaveData());
		Play.Game.NewGame();
		// The data is read again between NewGame and the check, so HasSaveData is asked only after
		// that fresh read.
		SaveLoadHandler.ReadData();
		Assert.False(SaveLoadHandler.HasSaveData());
	}

	[Fact]
	public void SettingsComeBackOnTheNextStart()
	{
		Play.Start();
		string prefs = Play.prefs;
		SettingsManager.SetMusicVolume(0.25f);
		SettingsManager.SetFXVolume(0.75f);
		SettingsManager.SetShakeModifier(2f);
		SettingsManager.SaveSettings();
		// Changed after saving and never saved again, so reading 0.25 after relaunch shows the
		// value came from the saved settings.
		SettingsManager.SetMusicVolume(0.5f);
		Play.Start(1, null, prefs);
		Assert.Equal(0.25f, SettingsManager.GetMusicVolume());
		Assert.Equal(0.75f, SettingsManager.GetFxVolume());
		Assert.Equal(2f, SettingsManager.GetShakeModifier());
	}

	[Fact]
	public void ActorRecordsKeepTheirFieldsFireAndLoot()
	{
		Play.Start();
		// As read back here, the second field is HP, the fourth and fifth are the position and the
		// sixth is the fire flag; item_cacao<4 gives one loot item, item_cacao with value 4.
		CRActor a = ActorManager.GetActorFromString("actor_beetle,2,1,5,7,1,item_cacao<4");
		Assert.Equal(2, a.HP);
		Assert.Equal(new[] { 5, 7 }, a.gamePosition);
		Assert.True(a.onFire);
		Assert.Single(a.loot);
		Assert.Equal("item_cacao", a.loot[0].spawn);
		Assert.Equal(4, a.loot[0].value);

		a = ActorManager.GetActorFromString("actor_beetle,2,1,5,7,0,");
		Assert.False(a.onFire);
		Assert.Empty(a.loot);

		// A shopkeep record gives null loot rather than an empty list, and a key with no fields
		// gives no actor.
		a = ActorManager.GetActorFromString("actor_shopkeep,10,1,5,7,0,");
		Assert.Null(a.loot);
		Assert.Null(ActorManager.GetActorFromString("actor_beetle"));
	}
}
