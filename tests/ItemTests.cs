/*
 * Exercises item pickup and use on the player's tile: swapping the weapon, armour and potion
 * slots, cacao taken on arrival, each potion kind, shop prices against cacao, a shopkeeper on
 * level 2, and altars that cost cacao. Drop places an item on a tile, Return on that tile takes
 * it, and many checks then read back what lies there.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// Creates an item from its key, places it at the given tile and registers it as a floor drop.
	/// </summary>
	static Item Drop(string key, int x, int y)
	{
		Item it = CRMasterGenerator.GetItemByString(key);
		it.gamePosition = new[] { x, y };
		ActorManager.AddItemDrop(it);
		return it;
	}

	[Fact]
	public void PickingUpFillsEachSlotAndDropsTheReplacedItem()
	{
		Play.Start();
		Play.Alone();
		int[] t = Play.Tile;
		Item knife = Play.Player.GetWeapon();
		Item sword = Drop("item_sword", t[0], t[1]);
		Play.Keys("Return");
		Assert.Same(sword, Play.Player.GetWeapon());
		// The replaced knife comes back as a new item with the same spawn key, not the old object.
		Assert.Equal("item_knife", GameManager.GetItemAtSpot(t[0], t[1]).spawn);
		Assert.NotSame(knife, GameManager.GetItemAtSpot(t[0], t[1]));
		Assert.Contains("item_macuahuitl", Example.Screen());

		// The floor items are cleared between slots so that GetItemAtSpot and the next Return see
		// only the newly dropped item.
		Play.Game.map.items.Clear();
		Item armor = Drop("item_basicarmor", t[0], t[1]);
		Play.Keys("Return");
		Assert.Same(armor, Play.Player.armor);
		Item shield = Drop("item_shield", t[0], t[1]);
		Play.Keys("Return");
		Assert.Same(shield, Play.Player.armor);
		Assert.Equal("item_basicarmor", GameManager.GetItemAtSpot(t[0], t[1]).spawn);

		Play.Game.map.items.Clear();
		Drop("item_potion_white", t[0], t[1]);
		Play.Keys("Return");
		Item green = Drop("item_potion_green", t[0], t[1]);
		Play.Keys("Return");
		Assert.Same(green, Play.Player.potion);
		Assert.Equal("item_potion_white", GameManager.GetItemAtSpot(t[0], t[1]).spawn);
	}

	[Fact]
	public void CacaoIsTakenAtOnceAndCounted()
	{
		Play.Start();
		Play.Alone();
		int[] t = Play.Tile;
		// Uses the right neighbour unless it collides, and then the left, so the cacao lies on a
		// tile the player can walk onto.
		int x = Play.At(t[0] + 1, t[1]).collide ? t[0] - 1 : t[0] + 1;
		Item cacao = Drop("item_cacao", x, t[1]);
		Play.Keys(x > t[0] ? "Right" : "Left");
		Example.Step("wait:60");
		// Cacao is counted by its value without pressing Return, it is removed from the tile, and
		// the total shows as a $ label.
		Assert.Equal(cacao.value, UI_Hud.GetMoney());
		Assert.Null(GameManager.GetItemAtSpot(x, t[1]));
		Assert.Contains("label \"$" + cacao.value + "\"", Example.Screen());
	}

	[Fact]
	public void EachPotionKindWorks()
	{
		GameManager game = Play.Start();
		Play.Alone();
		CRActor p = Play.Player;
		p.HP = 7;
		p.potion = CRMasterGenerator.GetItemByString("item_potion_white");
		Item white = p.potion;
		Play.Keys("Z");
		// A white potion heals from 7 to 9 and is consumed, leaving nothing on the floor.
		Assert.Equal(9, p.HP);
		Assert.Null(p.potion);
		Assert.True(white.CONSUMED);
		Assert.Null(GameManager.GetItemAtSpot(Play.Tile[0], Play.Tile[1]));

		p.HP = 10;
		p.potion = CRMasterGenerator.GetItemByString("item_potion_white");
		game.UsePotion();
		// At 10 HP a white potion leaves HP at 10.
		Assert.Equal(10, p.HP);

		p.potion = CRMasterGenerator.GetItemByString("item_potion_grey");
		game.UsePotion();
		// A grey potion gives 5 frames of invulnerability.
		Assert.Equal(5, p.invulnerableFrames);

		for (int i = 0; i < 10; i++)
		{
			p.potion = CRMasterGenerator.GetItemByString("item_potion_green");
			game.UsePotion();
		}
		// Over ten green drinks, any one of four bonuses or statuses is enough to pass.
		Assert.True(p.bonusAttack > 0 || p.bonusArmor > 0 || p.confused > 0 || p.invisible > 0);
	}

	[Fact]
	public void TheShopSellsOnlyForEnoughCacao()
	{
		Play.Start();
		Play.Alone();
		int[] t = Play.Tile;
		Item sword = CRMasterGenerator.GetItemByString("item_sword");
		// PopCostLabel puts the sword up for sale, and its price shows as a $65 label.
		sword.PopCostLabel();
		sword.gamePosition = new[] { t[0], t[1] };
		ActorManager.AddItemDrop(sword);
		Assert.Contains("label \"$65\"", Example.Screen());
		// With no cacao, Return leaves the sword on the floor and a NEED MORE CACAO message
		// appears.
		Play.Keys("Return");
		Assert.NotSame(sword, Play.Player.GetWeapon());
		Assert.Same(sword, GameManager.GetItemAtSpot(t[0], t[1]));
		Example.Step("wait:30");
		Assert.Contains("NEED MORE CACAO", Example.Screen());

		UI_Hud.ManuallySetCacao(100);
		Play.Keys("Return");
		Assert.Same(sword, Play.Player.GetWeapon());
		// Buying with 100 cacao leaves 100 - 65 = 35, and the sword no longer has to be bought.
		Assert.Equal(35, UI_Hud.GetMoney());
		Assert.False(sword.MustBePurchased());
	}

	[Fact]
	public void TheShopkeeperStandsWithPricedWaresOnEverySecondLevel()
	{
		GameManager game = Play.Start();
		// From level 1 with a key, the stairs lead to level 2, where a shopkeeper stands on
		// shopSpot with priced items one row below.
		GameManager.currentLevel = 1;
		UI_Hud.AddKey();
		int[] stairs = game.map.exitTile.position;
		Play.Alone();
		Play.StepOnto(stairs[0], stairs[1]);
		Example.Step("wait:60");
		Assert.Equal(2, GameManager.currentLevel);
		int[] shop = game.map.shopSpot;
		Assert.Contains(ActorManager.GetActorsList(), a => a.shopKeeper && a.gamePosition[0] == shop[0] && a.gamePosition[1] == shop[1]);
		Play.Teleport(shop[0], shop[1] - 2);
		Assert.Contains(game.map.items, i => i.MustBePurchased() && i.gamePosition[1] == shop[1] - 1);
	}

	[Fact]
	public void AnAltarBlessesOnlyForItsCost()
	{
		Play.Start();
		Play.Alone();
		int[] t = Play.Tile;
		TileData altar = Play.At(t[0] + 1, t[1]);
		altar.isAltar = true;
		altar.collide = true;
		// With a cost of 10, a bonus of 0 and no cacao, the altar refuses, HPOG stays 10, and the
		// player stays put beside the colliding altar.
		altar.cost = 10;
		altar.bonus = 0;
		Play.Keys("Right");
		Example.Step("wait:30");
		Assert.Contains("Altar Needs 10 Cacao", Example.Screen());
		Assert.Equal(10, Play.Player.HPOG);
		Assert.Equal(t, Play.Tile);

		UI_Hud.ManuallySetCacao(15);
		Play.Player.HP = 5;
		Play.Keys("Right");
		Assert.Equal(12, Play.Player.HPOG);
		// Paying 10 of 15 cacao raises max HP to 12, refills HP from 5 to 12 and clears the altar.
		Assert.Equal(12, Play.Player.HP);
		Assert.Equal(5, UI_Hud.GetMoney());
		Assert.False(altar.isAltar);

		altar.isAltar = true;
		altar.cost = 0;
		altar.bonus = 1;
		Play.Keys("Right");
		Example.Step("wait:30");
		// A bonus of 1 needs armour, so with none the altar stays. A bonus of 2 blesses the
		// weapon, making it special with power 2.
		Assert.Contains("NO ARMOR\\nTO BLESS", Example.Screen());
		Assert.True(altar.isAltar);
		altar.bonus = 2;
		Play.Keys("Right");
		Assert.True(Play.Player.GetWeapon().special);
		Assert.Equal(2, Play.Player.GetWeapon().GetWeapon().power);
	}
}
