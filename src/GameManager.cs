using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene. It builds each level (rooms from BSPnode splits joined by corridors), owns the
/// map, and every frame drives the static managers: effects, HUD, menu, the turn loop through
/// ActorManager, lighting through TileManager, and the camera. Static state survives scene reloads,
/// so the constructor either continues the saved run or starts a new one.
/// </summary>
public class GameManager : FContainer
{
	/// <summary>
	/// The scene start reads it before any GameManager exists, so it starts as the saved run's level.
	/// </summary>
	public static int currentLevel = SavedLevel();
	public static CRActor gameOver;
	public static CRActor win;
	public static bool NEWLEVEL;
	public static bool newgame;
	public static int tutorial = 0;
	public static int score = 0;

	/// <summary>
	/// The Healing Orb lies on this level instead of the stairs, unless infinite mode is on.
	/// </summary>
	public const int orbLevel = 10;
	public const int mapWidth = 40;
	public const int mapHeight = 30;
	public const int playerLight = 4;

	// Tile sprite indexes into the atlas ("tileset_" + value).
	const int floorTile = 1;
	const int wallTile = 2;
	const int stairsTile = 3;
	const int shallowWater = 4;
	const int deepWater = 5;
	const int altarTile = 6;

	/// <summary>
	/// Enemies in the order they join the levels: level n draws from the first n + 1 kinds.
	/// </summary>
	static readonly string[] enemyKinds = { "actor_axolotl", "actor_beetle", "actor_spider", "actor_snake", "actor_bat", "actor_skeleton", "actor_dog", "actor_bowskeleton", "actor_ghost", "actor_bigspider", "actor_armskeleton", "actor_wizard", "actor_clone" };

	static GameManager instance;
	static bool unlockedInfinite;

	public CRMap map;
	public CRActor player;
	FContainer camera;
	FContainer shaker;
	List<OutLinedLabel> endTexts;
	bool endStarted;
	bool turnPending;

	public GameManager()
	{
		instance = this;
		gameOver = null;
		win = null;
		NEWLEVEL = false;
		newgame = false;
		ResetFade();
		UI_Menu.Clear();
		ActorManager.DeleteAllActors();
		ActorManager.ClearFires();
		new SpecialFX();

		// The camera moves the world; the shaker below it is what shakes, so a shake's restored
		// position never fights the camera.
		camera = new FContainer();
		shaker = new FContainer();
		AddChild(camera);
		camera.AddChild(shaker);
		FContainer world = TileManager.GetActiveContainer();
		world.RemoveAllChildren();
		shaker.AddChild(world);
		TileManager.SetupTiles();
		AddChild(new UI_Hud());

		SaveLoadHandler.ReadData();
		if (!SaveLoadHandler.HasSaveData() || !LoadGame(SaveLoadHandler.currentData))
		{
			NewGame();
		}
		ListenForUpdate(Update);
	}

	/// <summary>
	/// The level of the saved run, 0 without one.
	/// </summary>
	public static int SavedLevel()
	{
		SaveLoadHandler.ReadData();
		return SaveLoadHandler.HasSaveData() ? int.Parse(SaveLoadHandler.currentData.Split(';')[0]) : 0;
	}

	static void ResetFade()
	{
		TileManager.fadeOut = false;
		TileManager.fadeIn = true;
		TileManager.fadeInAMT = 0;
		TileManager.fadeCounter = TileManager.fadeCounterOG;
	}

	/// <summary>
	/// Level 1 with a fresh player, no score, cacao or keys; the save is cleared.
	/// </summary>
	public void NewGame()
	{
		SaveLoadHandler.ClearSave();
		gameOver = null;
		win = null;
		endStarted = false;
		ClearEndTexts();
		ResetFade();
		ActorManager.DeleteAllActors();
		score = 0;
		currentLevel = 1;
		UI_Hud.ManuallySetCacao(0);
		if (UI_Hud.HasKey())
		{
			UI_Hud.UseKeys();
		}
		player = MakePlayer();
		BuildLevel();
		if (tutorial == 0)
		{
			tutorial = 1;
			UI_Hud.PopText(TextStrings.GetTextByInt(5));
		}
		else if (unlockedInfinite)
		{
			UI_Hud.PopText(TextStrings.GetTextByInt(3));
		}
		unlockedInfinite = false;
	}

	static CRActor MakePlayer()
	{
		CRActor p = CRMasterGenerator.GetActorByString("actor_player");
		p.lightsource.power = playerLight;
		return p;
	}

	// ---------------------------------------------------------------- level building

	/// <summary>
	/// Clears the old level and builds level currentLevel around the same player.
	/// </summary>
	void BuildLevel()
	{
		ClearLevel();
		map = GenerateMap();
		PlaceActor(player, map.start[0], map.start[1]);
		PopulateMap();
		ActorManager.CLearNoMovement();
		StartLevel();
	}

	void ClearLevel()
	{
		ActorManager.DeleteAllButPlayerActor();
		ActorManager.ClearFires();
		if (map != null)
		{
			map.CLearTempSprites();
			for (int i = 0; i < map.items.Count; i++)
			{
				map.items[i].RemoveAllChildren();
				map.items[i].RemoveFromContainer();
			}
			map.items.Clear();
		}
		SpecialFX.ClearDustAndStuff();
		TileManager.SetupTiles();
	}

	void StartLevel()
	{
		map.SetEdges();
		TileManager.UpdateTiles(map, player.gamePosition[0], player.gamePosition[1]);
		UI_Hud.POpLevel();
		UI_Hud.lastLEvel = currentLevel;
		NEWLEVEL = false;
		newgame = false;
		UpdateCamera();
	}

	/// <summary>
	/// A walled map of BSP rooms joined in order by L-shaped corridors; the player starts in the
	/// first room and the stairs stand in the room farthest from it.
	/// </summary>
	static CRMap GenerateMap()
	{
		CRMap m = new CRMap();
		m.LoadAndAllocationTiles(mapWidth, mapHeight, wallTile);
		foreach (TileData t in m.tiles)
		{
			t.collide = true;
		}
		BSPnode root = new BSPnode();
		root.set(1, mapWidth - 2, 1, mapHeight - 2);
		List<BSPnode> rooms = new List<BSPnode> { root };
		for (int pass = 0; pass < 4; pass++)
		{
			List<BSPnode> next = new List<BSPnode>();
			foreach (BSPnode n in rooms)
			{
				next.Add(n);
				BSPnode other = n.split(false, false, 10, 8);
				if (other != null)
				{
					next.Add(other);
				}
			}
			rooms = next;
		}
		// Each room keeps a wall of at least one tile inside its region.
		foreach (BSPnode n in rooms)
		{
			int x0 = n.startX + 1 + UnityEngine.Random.Range(0, 2);
			int y0 = n.startY + 1 + UnityEngine.Random.Range(0, 2);
			int x1 = n.endX - 1 - UnityEngine.Random.Range(0, 2);
			int y1 = n.endY - 1 - UnityEngine.Random.Range(0, 2);
			n.set(x0, Math.Min(Math.Max(x0 + 2, x1), mapWidth - 2), y0, Math.Min(Math.Max(y0 + 2, y1), mapHeight - 2));
			for (int x = n.startX; x <= n.endX; x++)
			{
				for (int y = n.startY; y <= n.endY; y++)
				{
					Open(m.tiles[x, y]);
				}
			}
		}
		for (int i = 1; i < rooms.Count; i++)
		{
			int[] a = rooms[i - 1].GetCenter();
			int[] b = rooms[i].GetCenter();
			for (int x = Math.Min(a[0], b[0]); x <= Math.Max(a[0], b[0]); x++)
			{
				Open(m.tiles[x, a[1]]);
			}
			for (int y = Math.Min(a[1], b[1]); y <= Math.Max(a[1], b[1]); y++)
			{
				Open(m.tiles[b[0], y]);
			}
		}
		m.nodes = rooms;
		m.start = rooms[0].GetCenter();
		BSPnode far = rooms[0];
		foreach (BSPnode n in rooms)
		{
			if (Distance(n.GetCenter(), m.start) > Distance(far.GetCenter(), m.start))
			{
				far = n;
			}
		}
		int[] end = far.GetCenter();
		TileData exit = m.tiles[end[0], end[1]];
		if (currentLevel >= orbLevel && !SettingsManager.InfiniteModeEnabled())
		{
			exit.loot = CRMasterGenerator.GetItemByString("item_orb");
			exit.hasItem = true;
		}
		else
		{
			exit.stairs = true;
			exit.locked = true;
			exit.value = stairsTile;
			m.exitTile = exit;
		}
		// Corners of rooms are the good spots for loot.
		foreach (BSPnode n in rooms)
		{
			m.tiles[n.startX, n.startY].goodspot = true;
			m.tiles[n.endX, n.startY].goodspot = true;
			m.tiles[n.startX, n.endY].goodspot = true;
			m.tiles[n.endX, n.endY].goodspot = true;
		}
		return m;
	}

	static void Open(TileData t)
	{
		t.collide = false;
		t.value = floorTile;
	}

	static int Distance(int[] a, int[] b)
	{
		return Mathf.Abs(a[0] - b[0]) + Mathf.Abs(a[1] - b[1]);
	}

	/// <summary>
	/// Key, water, altar, loot, traps, shop and enemies; the start room gets none of the dangers.
	/// </summary>
	void PopulateMap()
	{
		BSPnode startRoom = map.nodes[0];
		List<BSPnode> others = map.nodes.FindAll(n => n != startRoom);
		if (map.exitTile != null)
		{
			int[] keySpot = RandomSpotIn(RandomRoom(others));
			map.tiles[keySpot[0], keySpot[1]].loot = CRMasterGenerator.GetItemByString("item_key");
			map.tiles[keySpot[0], keySpot[1]].hasItem = true;
		}
		BSPnode pool = RandomRoom(others);
		int[] wet = pool.GetCenter();
		for (int x = wet[0] - 1; x <= wet[0] + 1; x++)
		{
			for (int y = wet[1] - 1; y <= wet[1] + 1; y++)
			{
				TileData t = map.tiles[x, y];
				if (!t.collide && !t.stairs && !t.hasItem)
				{
					t.waterLevel = (x == wet[0] && y == wet[1]) ? 2 : 1;
					t.extraTile = t.waterLevel == 2 ? deepWater : shallowWater;
				}
			}
		}
		BSPnode altarRoom = RandomRoom(others);
		TileData altar = map.tiles[altarRoom.startX, altarRoom.endY];
		altar.goodspot = false;
		altar.isAltar = true;
		altar.collide = true;
		altar.extraTile = altarTile;
		altar.cost = 10 * currentLevel;
		altar.bonus = UnityEngine.Random.Range(0, 3);

		for (int i = 0; i < 1 + currentLevel / 3; i++)
		{
			int[] spot = map.GetRandomGoodSpot();
			map.tiles[spot[0], spot[1]].loot = CRMasterGenerator.GetItemByString(CRMasterGenerator.GetRandomLoot());
			map.tiles[spot[0], spot[1]].hasItem = true;
		}
		map.CLearOPenSpots();
		for (int i = 0; i < Math.Min(1 + currentLevel / 2, 8); i++)
		{
			int[] spot = RandomSpotIn(RandomRoom(others));
			map.tiles[spot[0], spot[1]].trap = CRMasterGenerator.GetTrapByString(UnityEngine.Random.Range(0, 100) < 70 ? "trap_spikes" : "trap_fire");
		}
		// A shop on every second level, in a room whose centre holds nothing else.
		List<BSPnode> shops = others.FindAll(n => !map.IsSpecial(n.GetCenter()[0], n.GetCenter()[1]));
		if (currentLevel % 2 == 0 && shops.Count > 0)
		{
			BSPnode shop = RandomRoom(shops);
			map.shopSpot = shop.GetCenter();
			TileData keeperTile = map.tiles[map.shopSpot[0], map.shopSpot[1]];
			keeperTile.noSpawn = true;
			List<string> wares = CRMasterGenerator.GetMerchantItemsList();
			for (int dx = -1; dx <= 1; dx++)
			{
				TileData t = map.tiles[map.shopSpot[0] + dx, map.shopSpot[1] - 1];
				if (t.collide || t.stairs || t.loot != null)
				{
					continue;
				}
				string ware = wares[UnityEngine.Random.Range(0, wares.Count)];
				wares.Remove(ware);
				t.loot = CRMasterGenerator.GetItemByString(ware);
				t.loot.PopCostLabel();
				t.hasItem = true;
			}
			SpawnActor("actor_shopkeep", map.shopSpot[0], map.shopSpot[1]);
		}
		int kinds = Math.Min(enemyKinds.Length, currentLevel + 1);
		for (int i = 0; i < Math.Min(2 + currentLevel, 12); i++)
		{
			int[] spot = RandomSpotIn(RandomRoom(others));
			SpawnActor(enemyKinds[UnityEngine.Random.Range(0, kinds)], spot[0], spot[1]);
		}
		map.CLearOPenSpots();
	}

	static BSPnode RandomRoom(List<BSPnode> rooms)
	{
		return rooms[UnityEngine.Random.Range(0, rooms.Count)];
	}

	/// <summary>
	/// A free tile of the room: not special and not taken by an actor. Falls back to any open
	/// spot of the map after a few tries.
	/// </summary>
	int[] RandomSpotIn(BSPnode room)
	{
		for (int tries = 0; tries < 30; tries++)
		{
			int x = UnityEngine.Random.Range(room.startX, room.endX + 1);
			int y = UnityEngine.Random.Range(room.startY, room.endY + 1);
			if (!map.IsSpecial(x, y) && !ActorManager.CheckActorCollision(null, x, y))
			{
				return new int[] { x, y };
			}
		}
		return map.GetRandomOPenSpot();
	}

	public static CRActor SpawnActor(string key, int x, int y)
	{
		CRActor a = CRMasterGenerator.GetActorByString(key);
		PlaceActor(a, x, y);
		return a;
	}

	static void PlaceActor(CRActor a, int x, int y)
	{
		a.desiredGamePosition = new int[] { x, y };
		a.gamePosition = new int[] { x, y };
		TileManager.GetActiveContainer().AddChild(a);
		if (ActorManager.GetActorsList().Contains(a))
		{
			ActorManager.ActorPositionSnap(a);
		}
		else
		{
			ActorManager.AddActor(a);
		}
		a.goalPosition = a.GetPosition();
	}

	// ---------------------------------------------------------------- the frame

	public void Update()
	{
		SpecialFX.updater();
		UI_TextPop.Update();
		UI_Hud.Update();
		if (UI_Menu.Active())
		{
			UI_Menu.Update();
			return;
		}
		if (gameOver != null || win != null)
		{
			RunEnd();
			return;
		}
		if (NEWLEVEL)
		{
			if (newgame)
			{
				NewGame();
			}
			else if (!TileManager.fadeOut)
			{
				UI_Hud.UseKeys();
				currentLevel++;
				BuildLevel();
				SavdedGame();
			}
		}
		if (!TileManager.fadeOut && HandleInput())
		{
			return;
		}
		ActorManager.Update();
		if (gameOver != null)
		{
			return;
		}
		if (turnPending && !TurnBusy())
		{
			turnPending = false;
			EndOfTurn();
		}
		TileManager.HandleShadowCounter(map, player.gamePosition[0], player.gamePosition[1]);
		UpdateCamera();
	}

	/// <summary>
	/// The menu, pick-up, potion and move. Returns true when the menu opened, which pauses the
	/// rest of this frame.
	/// </summary>
	bool HandleInput()
	{
		if (InputManager.GetSelectDown() || CharacterController.escapePress)
		{
			UI_Menu menu = new UI_Menu();
			AddChild(menu);
			return true;
		}
		if (player.goalPosition != player.GetPosition())
		{
			return false;
		}
		if (CharacterController.manualEnterPress || CharacterController.enterPress || InputManager.GetStartDown())
		{
			CharacterController.manualEnterPress = false;
			PickUp();
		}
		if (InputManager.GetXDown() || CharacterController.spacePress)
		{
			UsePotion();
		}
		if (TurnBusy() || win != null)
		{
			return false;
		}
		int dx = 0;
		int dy = 0;
		if (InputManager.GetRightDown() || CharacterController.swipeRight)
		{
			dx = 1;
		}
		else if (InputManager.GetLeftDown() || CharacterController.swipeLeft)
		{
			dx = -1;
		}
		else if (InputManager.GetUpDown() || CharacterController.swipeUp)
		{
			dy = 1;
		}
		else if (InputManager.GetDownDown() || CharacterController.swipeDown)
		{
			dy = -1;
		}
		if (dx != 0 || dy != 0)
		{
			MovePlayer(player.gamePosition[0] + dx, player.gamePosition[1] + dy);
		}
		return false;
	}

	/// <summary>
	/// One turn: a wall or a special tile refuses the move, anything else starts the player's step
	/// (or its attack on whoever stands there) and every actor's turn.
	/// </summary>
	public void MovePlayer(int tx, int ty)
	{
		int[] from = new int[] { player.gamePosition[0], player.gamePosition[1] };
		player.desiredGamePosition = new int[] { tx, ty };
		if (CheckSpecialTilesAndCollided(player) || CheckWallCollision(tx, ty))
		{
			player.desiredGamePosition = from;
			return;
		}
		player.goalPosition = TileManager.GetVectForTilePosition(tx, ty);
		ActorManager.TriggerUpdate();
		TileManager.UpdateTiles(map, tx, ty);
		turnPending = true;
	}

	/// <summary>
	/// True while an actor in view still moves or has its turn to take.
	/// </summary>
	static bool TurnBusy()
	{
		foreach (CRActor a in ActorManager.GetActorsList())
		{
			if (TileManager.PointInCamera(a.gamePosition[0], a.gamePosition[1]) && (a.NEEDSUPDATE || a.goalPosition != a.GetPosition()))
			{
				return true;
			}
		}
		return ActorManager.attackCheck;
	}

	/// <summary>
	/// Once every actor has moved: whoever ends on a burning tile catches fire, and water puts
	/// it out.
	/// </summary>
	void EndOfTurn()
	{
		foreach (CRActor a in ActorManager.GetActorsList())
		{
			TileData t = map.tiles[a.gamePosition[0], a.gamePosition[1]];
			if (t.waterLevel > 0)
			{
				a.onFire = false;
			}
			else if (t.fire != null || (t.trap != null && t.trap.active && t.trap.name == "FIRE"))
			{
				a.onFire = true;
			}
		}
	}

	void UpdateCamera()
	{
		Vector2 p = player.GetPosition();
		float half = TileManager.TileWidth() / 2f;
		float hw = Futile.screen.halfWidth;
		float hh = Futile.screen.halfHeight;
		camera.x = Mathf.Floor(Mathf.Clamp(-p.x, hw + half + TileManager.TileWidth() - map.maxX, half - hw));
		camera.y = Mathf.Floor(Mathf.Clamp(-p.y, hh + half + TileManager.TileHeight() - map.maxY, half - hh));
	}

	// ---------------------------------------------------------------- items

	/// <summary>
	/// Takes the item under the player: priced items cost cacao first; weapons, armor and potions
	/// go into their slots (the HUD drops the replaced one), the rest is used at once.
	/// </summary>
	public void PickUp()
	{
		Item it = GetItemAtSpot(player.gamePosition[0], player.gamePosition[1]);
		if (it == null)
		{
			return;
		}
		if (it.MustBePurchased())
		{
			if (UI_Hud.GetMoney() < it.cost)
			{
				UI_Hud.PopText(TextStrings.GetTextByInt(8));
				FSoundManager.PlaySound("fail", 0.1f);
				return;
			}
			UI_Hud.ManuallySetCacao(UI_Hud.GetMoney() - it.cost);
			it.ClearLabel();
		}
		map.items.Remove(it);
		map.tiles[it.gamePosition[0], it.gamePosition[1]].hasItem = false;
		player.pickup = true;
		UI_Hud.FLashObject(null);
		if (it.GetWeapon() != null)
		{
			player.RemoveWeapon();
			player.SetWeapon(it);
			UI_Hud.AddNewWeapon(it);
		}
		else if (it.GetArmor() != null)
		{
			player.armor = it;
			UI_Hud.AddNewArmor(it);
		}
		else if (it.isPotion)
		{
			player.potion = it;
			UI_Hud.AddNewPotion(it);
		}
		else
		{
			UseItem(it);
			it.RemoveAllChildren();
			it.RemoveFromContainer();
		}
		if (tutorial == 2)
		{
			tutorial = 3;
			UI_Hud.PopText(TextStrings.GetTextByInt(11));
		}
	}

	void UseItem(Item it)
	{
		if (it.isMoney)
		{
			for (int i = 0; i < it.value; i++)
			{
				UI_Hud.AddCacaos(it.GetPosition());
			}
		}
		else if (it.isKey)
		{
			UI_Hud.ZoomKey(it.GetPosition());
			UI_Hud.AddKey();
			UI_Hud.PopText(TextStrings.GetTextByInt(7));
		}
		else if (it.boostHP)
		{
			player.HPOG = Math.Min(player.HPOG + 2, 20);
			player.HP = Math.Min(player.HP + 2, player.HPOG);
			UI_Hud.BeatHeart();
		}
		else if (it.boostAttack)
		{
			player.permbonusAttack++;
		}
		else if (it.isOrb)
		{
			Win();
		}
	}

	/// <summary>
	/// Drinks the potion: heal up to the player's max, invulnerability, or one random effect.
	/// </summary>
	public void UsePotion()
	{
		Item pot = player.potion;
		if (pot == null)
		{
			return;
		}
		if (pot.isHeal)
		{
			player.HP = Math.Min(player.HP + pot.value, player.HPOG);
			UI_Hud.BeatHeart();
		}
		if (pot.invulerableFrames > 0)
		{
			ActorManager.MakeActorInvulnerable(player, pot.invulerableFrames);
		}
		if (pot.isRandom)
		{
			switch (UnityEngine.Random.Range(0, 5))
			{
				case 0:
					ActorManager.GiveActorBonusAttack(player, 2);
					break;
				case 1:
					ActorManager.GiveActorBonusArmor(player, 2);
					break;
				case 2:
					ActorManager.MakeActorConfused(player, 5);
					break;
				case 3:
					ActorManager.MakeActorINvisible(player, 5);
					break;
				default:
					ActorManager.SwapALlToChase();
					UI_Hud.PopText(TextStrings.GetTextByInt(17));
					break;
			}
		}
		pot.CONSUMED = true;
		player.potion = null;
		UI_Hud.SparklePotion();
	}

	/// <summary>
	/// An altar blesses for its cost: bonus 0 health (max HP +2, healed), 1 the armor (+2, needs
	/// armor), 2 the weapon (+1 power). Something blessed once can't be blessed again.
	/// </summary>
	void UseAltar(TileData altar)
	{
		if (UI_Hud.GetMoney() < altar.cost)
		{
			UI_Hud.PopText(TextStrings.GetTextByInt(21) + altar.cost + " " + TextStrings.GetTextByInt(22));
			FSoundManager.PlaySound("fail", 0.1f);
			return;
		}
		string text = TextStrings.GetTextByInt(20);
		FXObject fx = new FXObject();
		if (altar.bonus == 0 && player.HPOG < 20)
		{
			fx.CallOUtlineSparkle();
			player.HPOG = Math.Min(player.HPOG + 2, 20);
			player.HP = player.HPOG;
			UI_Hud.BeatHeart();
			text = TextStrings.GetTextByInt(18);
		}
		else if (altar.bonus == 1 && player.armor == null)
		{
			text = TextStrings.GetTextByInt(62);
		}
		else if (altar.bonus == 1 && !player.armor.special)
		{
			player.armor.special = true;
			player.armor.GetArmor().value += 2;
			fx.CallBlessShield();
			text = TextStrings.GetTextByInt(19);
		}
		else if (altar.bonus == 2 && !player.GetWeapon().special)
		{
			player.GetWeapon().special = true;
			player.GetWeapon().GetWeapon().power += 1;
			fx.CallBlessSword();
			text = TextStrings.GetTextByInt(53);
		}
		UI_Hud.PopText(text);
		if (text == TextStrings.GetTextByInt(20) || text == TextStrings.GetTextByInt(62))
		{
			FSoundManager.PlaySound("fail", 0.1f);
			return;
		}
		UI_Hud.ManuallySetCacao(UI_Hud.GetMoney() - altar.cost);
		altar.isAltar = false;
		player.AddChild(fx);
		SpecialFX.runSpecialEffect(fx);
	}

	// ---------------------------------------------------------------- game over and win

	void Win()
	{
		win = player;
		ActorManager.DeleteAllButPlayerActor();
		TileManager.fadeOut = true;
		if (!SettingsManager.InfiniteModeEnabled())
		{
			SettingsManager.SetInfiniteMode(true);
			SettingsManager.SaveSettings();
			unlockedInfinite = true;
		}
		SaveLoadHandler.ClearSave();
		ShowEndTexts(TextStrings.GetTextByInt(12), TextStrings.GetTextByInt(4));
	}

	/// <summary>
	/// Game over or win: the map fades, the player plays its death (or holds the orb), the HUD
	/// goes, then the texts; Return starts a new game, after a game over through a scene reload.
	/// </summary>
	void RunEnd()
	{
		if (gameOver != null && !endStarted)
		{
			endStarted = true;
			TileManager.fadeOut = true;
			gameOver.dead = true;
			UI_Hud.HideUIGO();
			UI_Hud.ClearItems();
			UI_Hud.FLashObject(null);
			SaveLoadHandler.ClearSave();
		}
		TileManager.HandleShadowCounter(map, player.gamePosition[0], player.gamePosition[1]);
		player.Animate();
		if (gameOver != null && endTexts == null)
		{
			if (!UI_Hud.HeartDOne())
			{
				UI_Hud.ExplodeHeart(Vector2.zero, 1f, true);
			}
			else if (gameOver.DeadDone())
			{
				ShowEndTexts(TextStrings.GetTextByInt(0) + UI_Hud.killedBy + TextStrings.GetTextByInt(1) + UI_Hud.lastLEvel, TextStrings.GetTextByInt(2) + score);
			}
		}
		else if (endTexts != null && (InputManager.GetStartDown() || CharacterController.enterPress))
		{
			if (gameOver != null)
			{
				CRSceneManager.shouldPlayAd = true;
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				NewGame();
			}
		}
	}

	void ShowEndTexts(string first, string second)
	{
		ClearEndTexts();
		endTexts = new List<OutLinedLabel>();
		string[] lines = { first, second };
		for (int i = 0; i < lines.Length; i++)
		{
			OutLinedLabel label = new OutLinedLabel("skullboy", lines[i]);
			label.y = 20 - i * 40;
			AddChild(label);
			endTexts.Add(label);
		}
	}

	void ClearEndTexts()
	{
		if (endTexts != null)
		{
			foreach (OutLinedLabel label in endTexts)
			{
				label.RemoveAllChildren();
				label.RemoveFromContainer();
			}
		}
		endTexts = null;
	}

	// ---------------------------------------------------------------- what the other classes ask

	public static TileData[,] GetTileData()
	{
		return instance.map.tiles;
	}

	/// <summary>
	/// Out of the map or a wall.
	/// </summary>
	public static bool CheckWallCollision(int x, int y)
	{
		return instance.map.IsWall(x, y);
	}

	/// <summary>
	/// True when a wall stands on the straight row or column strictly between the two tiles.
	/// </summary>
	public static bool WallBetweenSpots(int x1, int y1, int x2, int y2)
	{
		int dx = Math.Sign(x2 - x1);
		int dy = Math.Sign(y2 - y1);
		int x = x1 + dx;
		int y = y1 + dy;
		while ((x != x2 || y != y2) && (dx != 0 || dy != 0))
		{
			if (CheckWallCollision(x, y))
			{
				return true;
			}
			if (x != x2)
			{
				x += dx;
			}
			if (y != y2)
			{
				y += dy;
			}
		}
		return false;
	}

	/// <summary>
	/// The last enterable tile walking from (x, y) in dir (0 -y, 1 -x, 2 +y, 3 +x).
	/// </summary>
	public static int[] GetSpotInDirectionAtWall(int x, int y, int dir)
	{
		int dx = dir == 1 ? -1 : (dir == 3 ? 1 : 0);
		int dy = dir == 0 ? -1 : (dir == 2 ? 1 : 0);
		while (!CheckWallCollision(x + dx, y + dy))
		{
			x += dx;
			y += dy;
		}
		return new int[] { x, y };
	}

	/// <summary>
	/// 0 off the stairs, 1 while they are locked and the player has no key, 2 when open.
	/// </summary>
	public static int AtStairs(int x, int y)
	{
		if (instance.map.OutOfBounds(x, y) || !instance.map.tiles[x, y].stairs)
		{
			return 0;
		}
		if (instance.map.tiles[x, y].locked && !UI_Hud.HasKey())
		{
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// A special tile in the player's way is used instead of entered: an altar blesses.
	/// </summary>
	public static bool CheckSpecialTilesAndCollided(CRActor a)
	{
		if (a != instance.player || instance.map.OutOfBounds(a.desiredGamePosition[0], a.desiredGamePosition[1]))
		{
			return false;
		}
		TileData t = instance.map.tiles[a.desiredGamePosition[0], a.desiredGamePosition[1]];
		if (t.isAltar)
		{
			instance.UseAltar(t);
			return true;
		}
		return false;
	}

	public static void AddFireToSpot(int x, int y)
	{
		if (instance.map.IsWall(x, y))
		{
			return;
		}
		TileData t = instance.map.tiles[x, y];
		if (t.fire == null && t.waterLevel == 0)
		{
			t.fire = new Fire();
		}
	}

	public static int GetWaterLEvelAtPOsition(int x, int y)
	{
		if (instance == null || instance.map == null || instance.map.OutOfBounds(x, y))
		{
			return 0;
		}
		return instance.map.tiles[x, y].waterLevel;
	}

	public static Trap GetTrapAtSpot(int x, int y)
	{
		if (instance.map.OutOfBounds(x, y))
		{
			return null;
		}
		return instance.map.tiles[x, y].trap;
	}

	public static Item GetItemAtSpot(int x, int y)
	{
		return instance.map.GetItemsAtSpot(x, y);
	}

	public static void AddItemToMap(Item i)
	{
		instance.map.items.Add(i);
	}

	public static void AddTempSprite(CRObject o)
	{
		instance.map.tempSprites.Add(o);
	}

	/// <summary>
	/// The room the actor stands in, or null in a corridor.
	/// </summary>
	public static void CheckRoom(CRActor a)
	{
		a.currentRoom = null;
		if (instance == null || instance.map == null || instance.map.nodes == null)
		{
			return;
		}
		foreach (BSPnode n in instance.map.nodes)
		{
			if (n.InsideNode(a.gamePosition[0], a.gamePosition[1]))
			{
				a.currentRoom = n;
			}
		}
	}

	/// <summary>
	/// Stage-space point inside the screen.
	/// </summary>
	public static bool VectorOnScreen(Vector2 v)
	{
		return Mathf.Abs(v.x) <= Futile.screen.halfWidth && Mathf.Abs(v.y) <= Futile.screen.halfHeight;
	}

	public static void ShakeIt(float amount)
	{
		SpecialFX.ShakeObject(instance.shaker, amount * SettingsManager.GetShakeModifier());
	}

	public static void SetTutorial2()
	{
		UI_Hud.PopText(UI_Hud.TOUCHSCREEN ? "TAP" : TextStrings.GetTextByInt(6));
	}

	// ---------------------------------------------------------------- save and load

	/// <summary>
	/// Writes the run: "level;score;cacao;keys;tutorial|player|map|rooms|tiles|actors". The
	/// records inside use ',', '*' and '&lt;', so sections are split by '|' and fields by ';'. At
	/// game over or a win there is no run to continue, and during the intro there is none yet.
	/// </summary>
	public static void SavdedGame()
	{
		if (instance == null || instance.map == null || instance.player == null)
		{
			return;
		}
		if (gameOver != null || win != null)
		{
			SaveLoadHandler.ClearSave();
			return;
		}
		SaveLoadHandler.currentData = instance.SaveString();
		SaveLoadHandler.WriteData();
	}

	string SaveString()
	{
		CRActor p = player;
		string[] head = { currentLevel.ToString(), score.ToString(), UI_Hud.GetMoney().ToString(), (UI_Hud.HasKey() ? 1 : 0).ToString(), tutorial.ToString() };
		string[] me = { p.HP.ToString(), p.HPOG.ToString(), p.permbonusAttack.ToString(), p.gamePosition[0].ToString(), p.gamePosition[1].ToString(),
			p.GetWeapon().spawn, p.GetWeapon().GetWeapon().onFire ? "1" : "0",
			p.armor != null ? p.armor.spawn : "", p.armor != null ? p.armor.GetArmor().value.ToString() : "0",
			p.potion != null ? p.potion.spawn : "" };
		string[] size = { map.Width().ToString(), map.Height().ToString(), map.start[0].ToString(), map.start[1].ToString(),
			map.shopSpot != null ? map.shopSpot[0].ToString() : "-1", map.shopSpot != null ? map.shopSpot[1].ToString() : "-1" };
		List<string> rooms = new List<string>();
		foreach (BSPnode n in map.nodes)
		{
			rooms.Add(n.startX + "," + n.endX + "," + n.startY + "," + n.endY);
		}
		// Items lying on the ground live in map.items; they are written as their tile's loot.
		System.Text.StringBuilder tiles = new System.Text.StringBuilder();
		for (int x = 0; x < map.Width(); x++)
		{
			for (int y = 0; y < map.Height(); y++)
			{
				TileData t = map.tiles[x, y];
				Item old = t.loot;
				Item ground = map.GetItemsAtSpot(x, y);
				if (ground != null)
				{
					t.loot = ground;
				}
				tiles.Append(t.GetSaveData());
				t.loot = old;
			}
		}
		return string.Join(";", head) + "|" + string.Join(";", me) + "|" + string.Join(";", size) + "|" + string.Join(";", rooms) + "|" + tiles + "|" + ActorManager.GetActorSaves();
	}

	/// <summary>
	/// Continues a saved run; false when the data is not one.
	/// </summary>
	bool LoadGame(string data)
	{
		string[] part = data.Split('|');
		if (part.Length != 6)
		{
			return false;
		}
		string[] head = part[0].Split(';');
		string[] me = part[1].Split(';');
		string[] size = part[2].Split(';');
		currentLevel = int.Parse(head[0]);
		score = int.Parse(head[1]);
		UI_Hud.ManuallySetCacao(int.Parse(head[2]));
		if (head[3] == "1")
		{
			UI_Hud.AddKey();
		}
		tutorial = int.Parse(head[4]);

		ClearLevel();
		map = new CRMap();
		map.LoadAndAllocationTiles(int.Parse(size[0]), int.Parse(size[1]), 0);
		map.start = new int[] { int.Parse(size[2]), int.Parse(size[3]) };
		if (size[4] != "-1")
		{
			map.shopSpot = new int[] { int.Parse(size[4]), int.Parse(size[5]) };
		}
		map.nodes = new List<BSPnode>();
		foreach (string room in part[3].Split(';'))
		{
			string[] r = room.Split(',');
			BSPnode n = new BSPnode();
			n.set(int.Parse(r[0]), int.Parse(r[1]), int.Parse(r[2]), int.Parse(r[3]));
			map.nodes.Add(n);
		}
		string[] tiles = part[4].Split('*');
		for (int x = 0; x < map.Width(); x++)
		{
			for (int y = 0; y < map.Height(); y++)
			{
				map.tiles[x, y].SetupWithSaveString(tiles[x * map.Height() + y]);
				if (map.tiles[x, y].stairs)
				{
					map.exitTile = map.tiles[x, y];
				}
			}
		}

		player = MakePlayer();
		player.HP = int.Parse(me[0]);
		player.HPOG = int.Parse(me[1]);
		player.permbonusAttack = int.Parse(me[2]);
		player.SetWeapon(CRMasterGenerator.GetItemByString(me[5]));
		player.GetWeapon().GetWeapon().onFire = me[6] == "1";
		if (me[7] != "")
		{
			player.armor = CRMasterGenerator.GetItemByString(me[7]);
			player.armor.GetArmor().value = int.Parse(me[8]);
		}
		if (me[9] != "")
		{
			player.potion = CRMasterGenerator.GetItemByString(me[9]);
		}
		PlaceActor(player, int.Parse(me[3]), int.Parse(me[4]));
		foreach (string record in part[5].Split('*'))
		{
			CRActor a = ActorManager.GetActorFromString(record);
			if (a != null)
			{
				ActorManager.AddActor(a);
				TileManager.GetActiveContainer().AddChild(a);
			}
		}
		ActorManager.CLearNoMovement();
		StartLevel();
		return true;
	}
}
