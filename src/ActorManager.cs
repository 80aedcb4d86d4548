/*
 * Runs the actors of a tile-based, turn-driven game from one static list whose entry 0 is treated
 * as the player, plus a list of fire objects. TriggerUpdate starts a turn by decrementing every
 * actor's movementCost and flagging actors for work. Update then runs each frame: it glides
 * sprites toward their goal tiles, finishes steps, asks HandleActorAi for new paths, and resolves
 * collisions and attacks once per turn. DamageActor applies hits through invulnerability, bonus
 * armor and worn armor. Dead actors are removed only after the loops that find them. GetActorSaves
 * and GetActorFromString write and read the non-player actors as comma-separated records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so all callers share one actor list, one fire list and the turn flags
/// declared at the end of the class.
/// </summary>
public class ActorManager
{
	/// <summary>
	/// Each fire's children and the fire itself are detached from their display containers first.
	/// Clearing the list alone would leave the sprites drawn with nothing left to update or remove
	/// them.
	/// </summary>
	public static void ClearFires()
	{
		// The loop only detaches sprites; the list is emptied once, after it, so indices stay
		// valid while it runs.
		for (int i = 0; i < ActorManager.fires.Count; i++)
		{
			ActorManager.fires[i].RemoveAllChildren();
			ActorManager.fires[i].RemoveFromContainer();
		}
		ActorManager.fires.Clear();
	}

	/// <summary>
	/// Only fires and traps whose tile lies inside the camera are advanced. Off-screen ones stay
	/// frozen until they are back in view.
	/// </summary>
	public static void UpdateFires()
	{
		for (int i = 0; i < ActorManager.fires.Count; i++)
		{
			if (TileManager.PointInCamera(ActorManager.fires[i].gamePosition[0], ActorManager.fires[i].gamePosition[1]))
			{
				ActorManager.fires[i].Update();
			}
		}
		// TileManager.traps may be null or empty, for example before any map has built it, so it
		// is checked before indexing.
		if (TileManager.traps != null && TileManager.traps.Count > 0)
		{
			for (int j = 0; j < TileManager.traps.Count; j++)
			{
				if (TileManager.PointInCamera(TileManager.traps[j].spot[0], TileManager.traps[j].spot[1]))
				{
					TileManager.traps[j].Animate();
				}
			}
		}
	}

	/// <summary>
	/// The bonus replaces any earlier value instead of adding to it. HitEnemyAtPos adds it to the
	/// next hit and then sets it to 0, so it lasts for exactly one landed attack.
	/// </summary>
	public static void GiveActorBonusAttack(CRActor player, int amount)
	{
		player.bonusAttack = amount;
		// The floating text is parented to the player, so it follows the sprite while SpecialFX
		// animates it.
		TextFX tfx = new TextFX("+" + TextStrings.GetTextByInt(10), Vector2.zero, Color.white);
		tfx.AddOutline(Color.black);
		player.AddChild(tfx);
		SpecialFX.runTextEffect(tfx);
		SpecialFX.AddEmote(player, "emote_happy");
	}

	/// <summary>
	/// The value replaces any earlier bonus. DamageActor takes hits out of bonusArmor before it
	/// touches the worn armor or HP.
	/// </summary>
	public static void GiveActorBonusArmor(CRActor player, int amount)
	{
		player.bonusArmor = amount;
		TextFX tfx = new TextFX(TextStrings.GetTextByInt(14), Vector2.zero, Color.white);
		tfx.AddOutline(Color.black);
		player.AddChild(tfx);
		SpecialFX.runTextEffect(tfx);
		SpecialFX.AddEmote(player, "emote_happy");
	}

	/// <summary>
	/// While invulnerableFrames is above 0, DamageActor shows a text and returns before changing HP
	/// or any armor. Update lowers the counter by one each time the actor completes a tile step, so
	/// the amount is counted in steps, not in rendered frames.
	/// </summary>
	public static void MakeActorInvulnerable(CRActor actor, int amount)
	{
		actor.invulnerableFrames = amount;
		TextFX tfx = new TextFX(TextStrings.GetTextByInt(13), Vector2.zero, Color.white);
		tfx.AddOutline(Color.black);
		actor.AddChild(tfx);
		SpecialFX.AddEmote(actor, "emote_happy");
		SpecialFX.runTextEffect(tfx);
	}

	/// <summary>
	/// Update lowers confused by one for each completed tile step, so amount is the number of steps
	/// the state lasts.
	/// </summary>
	public static void MakeActorConfused(CRActor actor, int amount)
	{
		actor.confused = amount;
		TextFX tfx = new TextFX(TextStrings.GetTextByInt(15), Vector2.zero, Color.white);
		tfx.AddOutline(Color.black);
		actor.AddChild(tfx);
		SpecialFX.runTextEffect(tfx);
		SpecialFX.AddEmote(actor, "emote_sick");
	}

	/// <summary>
	/// HandleActorAi skips every player-targeting branch (roll, chase, chaseWhenNotviewed) while
	/// the player's invisible counter is above 0. Update lowers the counter by one per completed
	/// step.
	/// </summary>
	public static void MakeActorINvisible(CRActor actor, int amount)
	{
		actor.invisible = amount;
		TextFX tfx = new TextFX(TextStrings.GetTextByInt(16), Vector2.zero, Color.white);
		tfx.AddOutline(Color.black);
		actor.AddChild(tfx);
		SpecialFX.runTextEffect(tfx);
		FXObject fxo = new FXObject();
		actor.Sparkle();
	}

	/// <summary>
	/// Appends to the caller's list and never clears it, so the caller decides whether lights from
	/// an earlier frame are kept. Actor lights are placed on the destination tile,
	/// desiredGamePosition, so during a move the light already sits where the actor is heading.
	/// </summary>
	public static void AddLightSourceToArray(List<LightSource> array)
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// Actors whose light power is 0 or less are skipped, as are actors whose destination
			// is off camera.
			if (ActorManager.actors[i].lightsource.power > 0 && TileManager.PointInCamera(ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]))
			{
				ActorManager.actors[i].lightsource.trackedPosition[0] = ActorManager.actors[i].desiredGamePosition[0];
				ActorManager.actors[i].lightsource.trackedPosition[1] = ActorManager.actors[i].desiredGamePosition[1];
				array.Add(ActorManager.actors[i].lightsource);
			}
		}
		// Each fire's light always gets its position refreshed before it is added, but only when
		// the fire is inside the camera.
		for (int j = 0; j < ActorManager.fires.Count; j++)
		{
			if (TileManager.PointInCamera(ActorManager.fires[j].gamePosition[0], ActorManager.fires[j].gamePosition[1]))
			{
				ActorManager.fires[j].light.trackedPosition[0] = ActorManager.fires[j].gamePosition[0];
				ActorManager.fires[j].light.trackedPosition[1] = ActorManager.fires[j].gamePosition[1];
				array.Add(ActorManager.fires[j].light);
			}
		}
	}

	/// <summary>
	/// Only the references are dropped. Unlike DeleteAllActors, sprites stay in their containers
	/// and stuck creatures are not released.
	/// </summary>
	public static void ClearActors()
	{
		ActorManager.actors.Clear();
	}

	/// <summary>
	/// List.Remove takes out the first matching entry only. The sprite stays on screen.
	/// </summary>
	public static void RemovateActor(CRActor a)
	{
		ActorManager.actors.Remove(a);
	}

	/// <summary>
	/// Before removal, any creature this actor is stuck to gets its movement cost restored to its
	/// own base cost and is unstuck. Otherwise it would stay pinned after the level is cleared.
	/// </summary>
	public static void DeleteAllActors()
	{
		// Null entries are skipped here but still disappear with the Clear below.
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			if (ActorManager.actors[i] != null)
			{
				if (ActorManager.actors[i].sticker != null)
				{
					ActorManager.actors[i].sticker.movementCost = ActorManager.actors[i].sticker.movementCostOG;
					ActorManager.actors[i].sticker.stuck = false;
					ActorManager.actors[i].sticker = null;
				}
				// Children are removed before the actor leaves its container, so attached texts
				// and effects do not outlive it.
				ActorManager.actors[i].RemoveAllChildren();
				ActorManager.actors[i].RemoveFromContainer();
			}
		}
		ActorManager.actors.Clear();
	}

	/// <summary>
	/// Index 0 is the player and is left out of the loop, so its sprite and state survive. Every
	/// other actor is released and detached the same way DeleteAllActors does it.
	/// </summary>
	public static void DeleteAllButPlayerActor()
	{
		for (int i = 1; i < ActorManager.actors.Count; i++)
		{
			if (ActorManager.actors[i] != null)
			{
				if (ActorManager.actors[i].sticker != null)
				{
					ActorManager.actors[i].sticker.movementCost = ActorManager.actors[i].sticker.movementCostOG;
					ActorManager.actors[i].sticker.stuck = false;
					ActorManager.actors[i].sticker = null;
				}
				ActorManager.actors[i].RemoveAllChildren();
				ActorManager.actors[i].RemoveFromContainer();
			}
		}
		// The list is rebuilt holding only the player. On an empty list nothing happens and the
		// list stays empty.
		if (ActorManager.actors.Count > 0)
		{
			CRActor player = ActorManager.actors[0];
			ActorManager.actors.Clear();
			ActorManager.actors.Add(player);
		}
	}

	/// <summary>
	/// Returns the live list object, so any change the caller makes changes the manager's state
	/// directly.
	/// </summary>
	public static List<CRActor> GetActorsList()
	{
		return ActorManager.actors;
	}

	/// <summary>
	/// Writes one record per non-player actor (index 0 is skipped), each ending with "*":
	/// spawnstring, HP, movementCost, x, y, a 1/0 burning flag, then an optional
	/// "itemspawn&lt;value" for the first loot item. For example, an actor with spawnstring X, HP
	/// 3, cost 2, standing at (5,7), not burning and without loot gives "X,3,2,5,7,0,*".
	/// </summary>
	public static string GetActorSaves()
	{
		string str = "";
		for (int i = 1; i < ActorManager.actors.Count; i++)
		{
			str = str + ActorManager.actors[i].spawnstring + ",";
			str = string.Concat(new object[]
			{
				str,
				ActorManager.actors[i].HP,
				",",
				ActorManager.actors[i].movementCost,
				","
			});
			str = string.Concat(new object[]
			{
				str,
				ActorManager.actors[i].gamePosition[0],
				",",
				ActorManager.actors[i].gamePosition[1],
				","
			});
			// The burning flag is written as exactly "1" or "0", which is the only form
			// GetActorFromString checks for.
			if (ActorManager.actors[i].onFire)
			{
				str += "1,";
			}
			else
			{
				str += "0,";
			}
			// Only loot[0] is written, so any further loot items are not saved. With no loot,
			// field 6 is empty and the loader then leaves the loot list empty.
			if (ActorManager.actors[i].loot != null && ActorManager.actors[i].loot.Count > 0)
			{
				str = string.Concat(new object[]
				{
					str,
					ActorManager.actors[i].loot[0].spawn,
					"<",
					ActorManager.actors[i].loot[0].value
				});
			}
			// "*" ends each record, so the caller must split the whole string on '*' before
			// passing pieces to GetActorFromString. The empty piece after the last "*" splits into
			// a single field, and GetActorFromString returns null for it.
			str += "*";
		}
		return str;
	}

	/// <summary>
	/// Rebuilds one actor from a record produced by GetActorSaves. It returns null when the record
	/// has fewer than two fields or when CRMasterGenerator does not recognise the spawn string.
	/// </summary>
	public static CRActor GetActorFromString(string str)
	{
		string[] spl = str.Split(new char[]
		{
			','
		});
		if (spl.Length > 1)
		{
			// The generator builds a fresh actor with its default stats; the saved fields below
			// then overwrite those defaults.
			CRActor cs = CRMasterGenerator.GetActorByString(spl[0]);
			if (cs != null)
			{
				// Fields 1 to 4 go through int.Parse, which throws on non-numeric text.
				cs.HP = int.Parse(spl[1]);
				cs.movementCost = int.Parse(spl[2]);
				cs.gamePosition[0] = int.Parse(spl[3]);
				cs.gamePosition[1] = int.Parse(spl[4]);
				// Current and destination tiles are set to the same values, and goalPosition is
				// set to the snapped sprite position. Update therefore sees no move in progress
				// when the actor is first handled.
				cs.desiredGamePosition[0] = cs.gamePosition[0];
				cs.desiredGamePosition[1] = cs.gamePosition[1];
				cs.SetPosition(TileManager.GetVectForTilePosition(cs.gamePosition[0], cs.gamePosition[1]));
				cs.SetDesiredPosition(cs.GetPosition());
				cs.goalPosition = cs.GetPosition();
				// Older or shorter records without field 5 keep the generator's default burning
				// state.
				if (spl.Length > 5)
				{
					cs.onFire = spl[5] == "1";
				}
				// Default loot is cleared only when field 6 exists. An empty field 6 therefore
				// removes the default loot and adds nothing. For example, "Y<4" adds item Y with
				// value 4, while "Y" alone keeps Y's default value.
				if (spl.Length > 6 && cs.loot != null)
				{
					cs.loot.Clear();
					string[] lootValue = spl[6].Split('<');
					if (lootValue[0] != "")
					{
						cs.loot.Add(CRMasterGenerator.GetItemByString(lootValue[0]));
						if (lootValue.Length > 1)
						{
							cs.loot[0].value = int.Parse(lootValue[1]);
						}
					}
				}
				return cs;
			}
		}
		return null;
	}

	/// <summary>
	/// Indices at or past Count return null instead of throwing. Index 0 is the player.
	/// </summary>
	public static CRActor getActorAtIndex(int i)
	{
		if (ActorManager.actors.Count > 0 && i < ActorManager.actors.Count)
		{
			return ActorManager.actors[i];
		}
		return null;
	}

	/// <summary>
	/// The actor is added before it is snapped because ActorPositionSnap compares the actor with
	/// actors[0]. For the very first actor added, which is the player, the list must already hold
	/// it.
	/// </summary>
	public static void AddActor(CRActor a)
	{
		ActorManager.actors.Add(a);
		ActorManager.ActorPositionSnap(a);
	}

	/// <summary>
	/// Starts a turn. movementCost counts down by one per turn for every actor, and an actor acts
	/// when it reaches 0 and is reset to movementCostOG in Update. For example, with movementCostOG
	/// 2 the cost goes 2, 1, 0, so the actor acts every second turn. attackCheck makes the next
	/// Update run the collision and attack pass once.
	/// </summary>
	public static void TriggerUpdate()
	{
		ActorManager.attackCheck = true;
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			ActorManager.actors[i].NEEDSUPDATE = true;
			ActorManager.actors[i].movementCost--;
		}
		ActorManager.phase = 1;
	}

	/// <summary>
	/// Moves the sprite straight onto the tile of desiredGamePosition, without gliding, and
	/// refreshes the room, water and pickup state there. It is called whenever a step completes or
	/// a move is cancelled.
	/// </summary>
	public static void ActorPositionSnap(CRActor a)
	{
		// The old tile is saved first, in lastPos and in xx/yy, because the calls below move the
		// actor. A splash on leaving water is placed on this saved tile.
		int xx = a.gamePosition[0];
		int yy = a.gamePosition[1];
		a.lastPos[0] = xx;
		a.lastPos[1] = yy;
		a.SetPosition(TileManager.GetVectForTilePosition(a.desiredGamePosition[0], a.desiredGamePosition[1]));
		a.SetDesiredPosition(TileManager.GetVectForTilePosition(a.desiredGamePosition[0], a.desiredGamePosition[1]));
		a.SetAtDesiredPosition();
		a.SetAtDesiredPositionIndex();
		GameManager.CheckRoom(a);
		// The old water level is kept so that leaving water can be told apart from staying dry.
		int lastWater = a.waterLevel;
		// Actors flagged noWater keep whatever waterLevel they already had.
		if (!a.noWater)
		{
			a.waterLevel = GameManager.GetWaterLEvelAtPOsition(a.gamePosition[0], a.gamePosition[1]);
		}
		// A splash plays when the actor enters water, stays in it, or leaves it. It is drawn one
		// sort layer above the actor and 4 units higher.
		if (a.waterLevel > 0 || lastWater > 0)
		{
			FXObject splashfx = new FXObject();
			splashfx.CallSplash();
			TileManager.GetActiveContainer().AddChild(splashfx);
			splashfx.sortZ = a.sortZ + 1f;
			splashfx.SetPosition(TileManager.GetVectForTilePosition(a.gamePosition[0], a.gamePosition[1]));
			// When the actor has just left water, the splash is shown on the tile it came from. In
			// every other splash case a burning actor takes 1 damage, so an actor that is on fire
			// loses 1 HP for each snap in water.
			if (a.waterLevel == 0 && lastWater > 0)
			{
				splashfx.SetPosition(TileManager.GetVectForTilePosition(xx, yy));
			}
			else if (a.onFire)
			{
				ActorManager.DamageActor(1, a);
			}
			splashfx.y += 4f;
			SpecialFX.runSpecialEffect(splashfx);
		}
		// pathClear is reset on every snap.
		a.pathClear = false;
		// Only the player looks for items. An auto-pickup item simulates an Enter press and the
		// HUD gets null, so nothing is highlighted. Any other item, or null when the tile is
		// empty, is passed on to the HUD flash.
		if (a == ActorManager.actors[0])
		{
			Item itm = GameManager.GetItemAtSpot(a.desiredGamePosition[0], a.desiredGamePosition[1]);
			if (itm != null && itm.autoPickup)
			{
				CharacterController.manualEnterPress = true;
				itm = null;
			}
			UI_Hud.FLashObject(itm);
		}
	}

	private static void HandleMovement(CRActor a)
	{
	}

	/// <summary>
	/// Collects the actors inside the attacker's weapon area when aiming at tile (dirx, diry). The
	/// result is nearest first and is null, never an empty list, when nothing is hit.
	/// </summary>
	public static List<CRActor> CheckForWeaponHit(CRActor a, int dirx, int diry)
	{
		// Only the signs of xx and yy matter. They choose which side of the attacker the box grows
		// toward; a diagonal target grows it along both axes.
		int xx = dirx - a.gamePosition[0];
		int yy = diry - a.gamePosition[1];
		int len = a.GetWeapon().GetWeapon().length;
		// Width is turned into an even number and then halved. Width 1 gives hwid 0 (one tile
		// wide), while widths 2 and 3 both give hwid 1 (three tiles wide).
		int wid = a.GetWeapon().GetWeapon().width - 1;
		if (wid % 2 != 0)
		{
			wid++;
		}
		// For example, an attacker at (5,5) aiming down with length 2 and width 3 scans x 4..6 and
		// y 5..7, because each max bound is exclusive and gets the extra +1.
		int hwid = wid / 2;
		List<CRActor> possible = new List<CRActor>();
		int maxY = a.gamePosition[1];
		int minY = a.gamePosition[1];
		int maxX = a.gamePosition[0];
		int minX = a.gamePosition[0];
		if (yy < 0)
		{
			minY -= len;
			maxX += hwid + 1;
			minX -= hwid;
		}
		else if (yy > 0)
		{
			maxY += len + 1;
			maxX += hwid + 1;
			minX -= hwid;
		}
		if (xx < 0)
		{
			minX -= len;
			maxY += hwid + 1;
			minY -= hwid;
		}
		else if (xx > 0)
		{
			maxX += len + 1;
			maxY += hwid + 1;
			minY -= hwid;
		}
		// maxTargets limits how many actors are collected; when it runs out, all three loops stop
		// through the breaks below.
		int maxt = a.GetWeapon().GetWeapon().maxTargets;
		for (int x = minX; x < maxX; x++)
		{
			for (int y = minY; y < maxY; y++)
			{
				int j = 0;
				while (j < ActorManager.actors.Count)
				{
					// A candidate has to be another actor, drawn on screen after its position is
					// converted into stage space, heading for the scanned tile, and without a wall
					// between the aimed tile and itself.
					if (ActorManager.actors[j] != a && GameManager.VectorOnScreen(Futile.stage.OtherToLocal(ActorManager.actors[j].container, ActorManager.actors[j].GetPosition())) && ActorManager.actors[j].desiredGamePosition[0] == x && ActorManager.actors[j].desiredGamePosition[1] == y && !GameManager.WallBetweenSpots(dirx, diry, ActorManager.actors[j].desiredGamePosition[0], ActorManager.actors[j].desiredGamePosition[1]))
					{
						possible.Add(ActorManager.actors[j]);
						maxt--;
						if (maxt <= 0)
						{
							break;
						}
					}
					j++;
				}
				if (maxt <= 0)
				{
					break;
				}
			}
			if (maxt <= 0)
			{
				break;
			}
		}
		// This is not a full sort. Each candidate closer in Manhattan distance than the best so
		// far goes to the front, and every other candidate is appended. Distances 3, 1, 2 become
		// the order 1, 3, 2, so only the first entry is sure to be the nearest.
		if (possible.Count > 0)
		{
			List<CRActor> inOrder = new List<CRActor>();
			int min = 99999999;
			for (int k = 0; k < possible.Count; k++)
			{
				int dx = Mathf.Abs(possible[k].gamePosition[0] - a.gamePosition[0]);
				int dy = Mathf.Abs(possible[k].gamePosition[1] - a.gamePosition[1]);
				if (dx + dy < min)
				{
					min = dx + dy;
					inOrder.Insert(0, possible[k]);
				}
				else
				{
					inOrder.Add(possible[k]);
				}
			}
			possible = inOrder;
			return possible;
		}
		return null;
	}

	/// <summary>
	/// For weapons longer than one tile, returns the first actor in list order, not the nearest,
	/// that lies on the aimed tile's row or column, beyond it or on it, and fewer than length tiles
	/// from it. Teams are not checked here; HitEnemyAtPos filters them later.
	/// </summary>
	public static CRActor CHeckForRangedWeaponUse(CRActor a, int xx, int yy)
	{
		if (a.GetWeapon().GetWeapon().length > 1)
		{
			// Direction codes: 0 up (also used when the target is the attacker's own tile), 1
			// left, 2 down, 3 right. The vertical case is tested first, so a diagonal target
			// moving down counts as down.
			int dir = 0;
			if (yy > a.gamePosition[1])
			{
				dir = 2;
			}
			else if (xx < a.gamePosition[0])
			{
				dir = 1;
			}
			else if (xx > a.gamePosition[0])
			{
				dir = 3;
			}
			// Distance is measured from the aimed tile, not from the attacker. For example,
			// attacker (5,5), target (5,6) and length 3 give direction 2, and actors on (5,6),
			// (5,7) or (5,8) qualify.
			int len = a.GetWeapon().GetWeapon().length;
			for (int i = 0; i < ActorManager.actors.Count; i++)
			{
				if (ActorManager.actors[i] != a && GameManager.VectorOnScreen(Futile.stage.OtherToLocal(ActorManager.actors[i].container, ActorManager.actors[i].GetPosition())))
				{
					if (dir == 0 || dir == 2)
					{
						if (ActorManager.actors[i].desiredGamePosition[0] == xx && Mathf.Abs(yy - ActorManager.actors[i].desiredGamePosition[1]) < len && (dir != 0 || ActorManager.actors[i].desiredGamePosition[1] <= yy) && (dir != 2 || ActorManager.actors[i].desiredGamePosition[1] >= yy) && !GameManager.WallBetweenSpots(xx, yy, ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]))
						{
							return ActorManager.actors[i];
						}
					}
					else if (dir == 1 || dir == 3)
					{
						if (ActorManager.actors[i].desiredGamePosition[1] == yy && Mathf.Abs(xx - ActorManager.actors[i].desiredGamePosition[0]) < len && (dir != 1 || ActorManager.actors[i].desiredGamePosition[0] <= xx) && (dir != 3 || ActorManager.actors[i].desiredGamePosition[0] >= xx) && !GameManager.WallBetweenSpots(xx, yy, ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]))
						{
							return ActorManager.actors[i];
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Detects a head-on crossing: an enemy is moving into a's tile while a moves into the enemy's
	/// tile. CheckActorCollision misses this case because the two destinations are different.
	/// </summary>
	public static bool CheckForActorsSwappingSpots(CRActor a)
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// Teammates are ignored, so two allies can swap tiles without this counting as a hit.
			if (ActorManager.actors[i] != a && ActorManager.actors[i].team != a.team && ActorManager.actors[i].desiredGamePosition[0] == a.gamePosition[0] && ActorManager.actors[i].desiredGamePosition[1] == a.gamePosition[1] && ActorManager.actors[i].gamePosition[0] == a.desiredGamePosition[0] && ActorManager.actors[i].gamePosition[1] == a.desiredGamePosition[1])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when any other actor is heading for (xx, yy), whatever its team. Actors that are stuck
	/// onto another one (sticker set) are ignored because they follow their target.
	/// </summary>
	public static bool CheckActorCollision(CRActor a, int xx, int yy)
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			if (ActorManager.actors[i] != a && ActorManager.actors[i].sticker == null && ActorManager.actors[i].desiredGamePosition[0] == xx && ActorManager.actors[i].desiredGamePosition[1] == yy)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The same test as CheckActorCollision limited to a's own team. Update uses it to cancel a
	/// move into a tile a teammate is also taking.
	/// </summary>
	public static bool CheckActorCollisionWithTeammate(CRActor a, int xx, int yy)
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			if (ActorManager.actors[i] != a && ActorManager.actors[i].team == a.team && ActorManager.actors[i].sticker == null && ActorManager.actors[i].desiredGamePosition[0] == xx && ActorManager.actors[i].desiredGamePosition[1] == yy)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hits the first enemy in list order that is heading for (xx, yy). A null attacker returns
	/// null at once.
	/// </summary>
	public static CRActor HitEnemyAtPos(CRActor a, int xx, int yy)
	{
		if (a == null)
		{
			return null;
		}
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// Two burning actors do not hit each other. The target must be on another team and
			// have a destination array.
			if (ActorManager.actors[i] != a && ActorManager.actors[i].desiredGamePosition != null && (!a.onFire || !ActorManager.actors[i].onFire) && ActorManager.actors[i].team != a.team && ActorManager.actors[i].desiredGamePosition[0] == xx && ActorManager.actors[i].desiredGamePosition[1] == yy)
			{
				// A sticky weapon binds the attacker to the target. From then on Update copies the
				// target's tiles into the attacker each frame, and the target is marked stuck.
				if (a.GetWeapon().GetWeapon().sticky)
				{
					a.sticker = ActorManager.actors[i];
					ActorManager.actors[i].stuck = true;
				}
				// Damage is weapon power plus the one-shot bonusAttack plus permbonusAttack. For
				// example, 2 + 3 + 1 gives 6, after which bonusAttack is 0.
				ActorManager.DamageActor(a.GetWeapon().GetWeapon().power + a.bonusAttack + a.permbonusAttack, ActorManager.actors[i]);
				a.bonusAttack = 0;
				// When the player is hit, the attacker's name is stored as the HUD's killedBy
				// text. A burning attacker gets a text prefix followed by a space.
				if (ActorManager.actors[i] == ActorManager.actors[0])
				{
					string kilby = "";
					if (a.onFire)
					{
						Debug.Log("on fire");
						string text = kilby;
						kilby = string.Concat(new object[]
						{
							text,
							TextStrings.GetTextByInt(66),
							" "
						});
					}
					UI_Hud.killedBy = kilby + a.name;
				}
				// A set attackPosition also delays the attacker's own removal in Update for as
				// long as it has no sticker.
				a.attackPosition = ActorManager.actors[i];
				a.enemySprite = ActorManager.actors[i];
				return ActorManager.actors[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Null items are ignored.
	/// </summary>
	public static void AddItemDrop(Item i)
	{
		if (i == null)
		{
			return;
		}
		// The vertical offset is a random integer from 16 to 23, because Random.Range with int
		// arguments excludes the maximum.
		i.miscVector = new Vector2(0f, (float)UnityEngine.Random.Range(16, 24));
		i.SetPosition(TileManager.GetVectForTilePosition(i.gamePosition[0], i.gamePosition[1]));
		TileManager.GetActiveContainer().AddChild(i);
		i.sortZ = 1f;
		GameManager.AddItemToMap(i);
	}

	/// <summary>
	/// Damage goes through invulnerability first, then bonusArmor, then the worn armor's value, and
	/// only what is left reaches HP. Needs a non-empty actor list because it compares the target
	/// with actors[0].
	/// </summary>
	public static void DamageActor(int damage, CRActor a)
	{
		bool player = false;
		// Player feedback and the hit sound play before the invulnerability check, so they also
		// play when the hit is blocked.
		if (a == ActorManager.actors[0])
		{
			player = true;
		}
		if (player)
		{
			UI_Hud.ShakeWeapon();
		}
		FSoundManager.PlaySound("hit", 0.1f);
		int calculated_damage = damage;
		// Invulnerable targets only show a text. HP, bonus armor, worn armor and the damage number
		// are all left untouched.
		if (a.invulnerableFrames > 0)
		{
			TextFX ttfx = new TextFX(TextStrings.GetTextByInt(13), Vector2.zero, Color.white);
			ttfx.AddOutline(Color.black);
			a.AddChild(ttfx);
			SpecialFX.runTextEffect(ttfx);
			return;
		}
		// Bonus armor soaks damage first. For example, bonus 3 against 5 damage leaves 2 damage
		// and bonus 0, and bonus 5 against 3 damage leaves bonus 2 and no damage.
		if (a.bonusArmor > 0 && calculated_damage > 0)
		{
			if (a.bonusArmor > calculated_damage)
			{
				a.bonusArmor -= calculated_damage;
				calculated_damage = 0;
			}
			else if (a.bonusArmor < calculated_damage)
			{
				calculated_damage -= a.bonusArmor;
				a.bonusArmor = 0;
			}
			else if (a.bonusArmor == calculated_damage)
			{
				a.bonusArmor = 0;
				calculated_damage = 0;
			}
			SpecialFX.FlashObject(a.GetGameSprite(), Color.white, 1f);
		}
		// Worn armor absorbs the rest in the same three-way way and shows its hit sprite if it has
		// one. Armor with value 0 absorbs nothing; Update drops it on a later frame.
		if (a.armor != null)
		{
			if (a.armor.GetArmor().hitSprite != null)
			{
				CRObject crobj = new CRObject(a.armor.GetArmor().hitSprite);
				crobj.miscVector.y = -999f;
				a.GetGameSprite().AddChild(crobj);
				SpecialFX.FadeObject(crobj, 0.6f);
			}
			if (a.armor.GetArmor().value > calculated_damage)
			{
				a.armor.GetArmor().value -= calculated_damage;
				calculated_damage = 0;
			}
			else if (a.armor.GetArmor().value < calculated_damage)
			{
				calculated_damage -= a.armor.GetArmor().value;
				a.armor.GetArmor().value = 0;
			}
			else if (a.armor.GetArmor().value == calculated_damage)
			{
				a.armor.GetArmor().value = 0;
				calculated_damage = 0;
			}
			if (player)
			{
				UI_Hud.ShakeArmor();
				if (a.armor.GetArmor().value <= 0)
				{
					UI_Hud.HitArmor();
				}
			}
		}
		// HP can go below 0. Death is not handled here: Update and UpdatePhase remove actors whose
		// HP is 0 or less.
		a.HP -= calculated_damage;
		if (calculated_damage > 0)
		{
			SpecialFX.FlashObject(a.GetGameSprite(), Color.white, 1f);
		}
		if (player)
		{
			UI_Hud.HitHeart();
		}
		// Exactly 1 HP left on an actor with a run AI shows a scared emote, which matches the flee
		// branch of HandleActorAi that starts at HP 1 or less.
		if (a.HP == 1 && a.ai != null && a.ai.run)
		{
			SpecialFX.AddEmote(a, "emote_scared");
		}
		// A dead actor that will turn into a swapNPC gets a scared emote and gives no score. Any
		// other dead non-player shows a skull and adds its score.
		if (a.HP <= 0 && a != ActorManager.actors[0])
		{
			if (a.swapNPC != null)
			{
				SpecialFX.AddEmoteDifferentContainer(a, "emote_scared", a.container);
			}
			else
			{
				SpecialFX.AddEmoteDifferentContainer(a, "emote_skull", a.container);
				GameManager.score += a.GetScore();
			}
		}
		// The floating number shows the raw damage before any absorption, so a fully blocked 5
		// still reads "-5". It is drawn at sort depth 99, above the actors.
		TextFX tfx = new TextFX("-" + damage, a.GetPosition(), Color.white);
		tfx.AddOutline(Color.black);
		tfx.SetPosition(a.GetPosition());
		tfx.y += a.GetGameSprite().height / 2f - 2f;
		a.container.AddChild(tfx);
		tfx.sortZ = 99f;
		SpecialFX.runTextEffect(tfx);
	}

	/// <summary>
	/// HandleActorAi lowers noMovement each time a chasing actor ends up without a path, and Update
	/// only runs the AI while noMovement is above 0. Setting 3 here gives each chaser three more
	/// failed attempts.
	/// </summary>
	public static void CLearNoMovement()
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			ActorManager.actors[i].noMovement = 3;
		}
	}

	/// <summary>
	/// Only straight lines count: the two destination tiles must share a column or a row and have
	/// no wall between them. A diagonal pair never has line of sight.
	/// </summary>
	public static bool LineOfSight(CRActor a, CRActor b)
	{
		if ((a.desiredGamePosition[0] == b.desiredGamePosition[0] || a.desiredGamePosition[1] == b.desiredGamePosition[1]) && !GameManager.WallBetweenSpots(a.desiredGamePosition[0], a.desiredGamePosition[1], b.desiredGamePosition[0], b.desiredGamePosition[1]))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every non-player gets a new AI object with only chase set, so earlier AI flags, patrol
	/// points and counters such as misc are lost. The path is cleared so that a new one is computed
	/// toward the player.
	/// </summary>
	public static void SwapALlToChase()
	{
		for (int i = 1; i < ActorManager.actors.Count; i++)
		{
			ActorManager.actors[i].ai = new AI();
			ActorManager.actors[i].ClearPath();
			ActorManager.actors[i].ai.chase = true;
			ActorManager.actors[i].Sparkle();
		}
	}

	/// <summary>
	/// Picks a target tile from the first AI flag that is set, in the order of the branches below,
	/// and runs A* to it. It then moves desiredGamePosition to the first tile of the path. Update
	/// and HandleAIPHase only call it once the actor's movementCost has run out.
	/// </summary>
	public static void HandleActorAi(CRActor a)
	{
		AStar ast = new AStar();
		int[] target = null;
		new List<int[]>();
		if (a.sticker != null)
		{
			target = new int[2];
			target[0] = a.sticker.desiredGamePosition[0];
			target[1] = a.sticker.desiredGamePosition[1];
		}
		else if (a.ai != null)
		{
			// Flee applies only at 1 HP or less, and x is tried before y. For example, with the
			// player at x 3 and the actor at x 5, the target becomes x 6 when that tile has no
			// wall.
			if (a.ai.run && a.HP <= 1)
			{
				int[] plypos = new int[2];
				plypos[0] = ActorManager.actors[0].gamePosition[0];
				plypos[1] = ActorManager.actors[0].gamePosition[1];
				target = new int[2];
				target[0] = a.gamePosition[0];
				target[1] = a.gamePosition[1];
				if (plypos[0] < a.gamePosition[0] && !GameManager.CheckWallCollision(target[0] + 1, target[1]))
				{
					target[0]++;
				}
				else if (plypos[0] > a.gamePosition[0] && !GameManager.CheckWallCollision(target[0] - 1, target[1]))
				{
					target[0]--;
				}
				else if (plypos[1] > a.gamePosition[1] && !GameManager.CheckWallCollision(target[0], target[1] - 1))
				{
					target[1]--;
				}
				else if (plypos[1] < a.gamePosition[1] && !GameManager.CheckWallCollision(target[0], target[1] + 1))
				{
					target[1]++;
				}
			}
			else if (a.ai.roll)
			{
				// A rolling actor keeps heading to the end of its current path. Only once the path
				// is used up does it look for a straight line to the player and commit to rolling
				// to the wall in that direction.
				if (ActorManager.actors[0].invisible <= 0)
				{
					if (a.GetPath() != null && a.GetPath().Count > 0)
					{
						target = a.GetPath()[a.GetPath().Count - 1];
					}
					else if ((a.GetPath() == null || a.GetPath().Count <= 0) && ActorManager.LineOfSight(a, ActorManager.actors[0]))
					{
						// Same direction codes as CHeckForRangedWeaponUse: 1 left, 3 right, 2 down
						// (larger y), 0 up.
						int dir = 0;
						if (ActorManager.actors[0].desiredGamePosition[0] < a.gamePosition[0])
						{
							dir = 1;
						}
						else if (ActorManager.actors[0].desiredGamePosition[0] > a.gamePosition[0])
						{
							dir = 3;
						}
						else if (ActorManager.actors[0].desiredGamePosition[1] > a.gamePosition[1])
						{
							dir = 2;
						}
						else if (ActorManager.actors[0].desiredGamePosition[1] < a.gamePosition[1])
						{
							dir = 0;
						}
						target = GameManager.GetSpotInDirectionAtWall(a.gamePosition[0], a.gamePosition[1], dir);
						SpecialFX.AddEmote(a, "emote_angry");
					}
				}
			}
			else if (a.ai.jump)
			{
				// Jumpers only play an idle jump. target stays null, so no new path is built, but
				// any path they already have is still stepped below.
				a.SetIdleJump();
			}
			else if (a.ai.clone)
			{
				// The clone mirrors the player's pending step. For example, a player moving from
				// (4,4) to (5,4) makes a clone at (8,8) target (7,8). When the player is not
				// moving, no target is set.
				if (ActorManager.actors[0].gamePosition[0] != ActorManager.actors[0].desiredGamePosition[0] || ActorManager.actors[0].gamePosition[1] != ActorManager.actors[0].desiredGamePosition[1])
				{
					target = new int[2];
					target[0] = a.gamePosition[0];
					target[1] = a.gamePosition[1];
					target[1] -= ActorManager.actors[0].desiredGamePosition[1] - ActorManager.actors[0].gamePosition[1];
					target[0] -= ActorManager.actors[0].desiredGamePosition[0] - ActorManager.actors[0].gamePosition[0];
				}
			}
			else if (a.ai.chase)
			{
				// The target is the player's own gamePosition array, not a copy.
				if (ActorManager.getActorAtIndex(0).invisible <= 0)
				{
					target = ActorManager.getActorAtIndex(0).gamePosition;
				}
			}
			else if (a.ai.upDown)
			{
				// The patrol list is built once: one free neighbour at y+1, or else y-1, followed
				// by the starting tile. Each call moves the first point to the end of the list, so
				// the actor goes back and forth. With both neighbours walled, the list holds only
				// the start tile.
				if (a.ai.points.Count <= 0)
				{
					if (!GameManager.CheckWallCollision(a.gamePosition[0], a.gamePosition[1] + 1))
					{
						int[] ptUp = new int[2];
						ptUp[0] = a.gamePosition[0];
						ptUp[1] = a.gamePosition[1] + 1;
						a.ai.points.Add(ptUp);
					}
					else if (!GameManager.CheckWallCollision(a.gamePosition[0], a.gamePosition[1] - 1))
					{
						int[] ptDo = new int[2];
						ptDo[0] = a.gamePosition[0];
						ptDo[1] = a.gamePosition[1] - 1;
						a.ai.points.Add(ptDo);
					}
					int[] ptOrig = new int[2];
					ptOrig[0] = a.gamePosition[0];
					ptOrig[1] = a.gamePosition[1];
					a.ai.points.Add(ptOrig);
				}
				target = a.ai.points[0];
				a.ai.points.RemoveAt(0);
				a.ai.points.Add(target);
			}
			else if (a.ai.square)
			{
				// Up to four corners are collected: (x,y+1), (x+1,y+1), (x+1,y) and the start
				// tile.
				if (a.ai.points.Count <= 0)
				{
					if (!GameManager.CheckWallCollision(a.gamePosition[0], a.gamePosition[1] + 1))
					{
						int[] ptUp = new int[2];
						ptUp[0] = a.gamePosition[0];
						ptUp[1] = a.gamePosition[1] + 1;
						a.ai.points.Add(ptUp);
					}
					if (!GameManager.CheckWallCollision(a.gamePosition[0] + 1, a.gamePosition[1] + 1))
					{
						int[] ptDts = new int[2];
						ptDts[0] = a.gamePosition[0] + 1;
						ptDts[1] = a.gamePosition[1] + 1;
						a.ai.points.Add(ptDts);
					}
					if (!GameManager.CheckWallCollision(a.gamePosition[0] + 1, a.gamePosition[1]))
					{
						int[] ptDts2 = new int[2];
						ptDts2[0] = a.gamePosition[0] + 1;
						ptDts2[1] = a.gamePosition[1];
						a.ai.points.Add(ptDts2);
					}
					int[] ptOrig = new int[2];
					ptOrig[0] = a.gamePosition[0];
					ptOrig[1] = a.gamePosition[1];
					a.ai.points.Add(ptOrig);
				}
				// If any corner is walled, fewer than four points exist. The actor then switches
				// to up-down patrol for good and gets no target on this call.
				if (a.ai.points.Count < 4)
				{
					a.ai.points.Clear();
					a.ai.square = false;
					a.ai.upDown = true;
				}
				else
				{
					target = a.ai.points[0];
					a.ai.points.RemoveAt(0);
					a.ai.points.Add(target);
				}
			}
			else if (a.ai.zombieAI)
			{
				// misc holds the walking direction: 0 means x-1 and 1 means x+1. On hitting a wall
				// the direction flips, the sprite shakes, and the target falls back to the current
				// tile, so this turn is spent turning around.
				target = new int[2];
				target[0] = a.gamePosition[0];
				target[1] = a.gamePosition[1];
				if (a.ai.misc == 0)
				{
					target[0]--;
					if (GameManager.CheckWallCollision(target[0], target[1]))
					{
						a.ai.misc = 1;
						SpecialFX.ShakeObject(a.GetGameSprite(), 2f);
						target[0] = a.gamePosition[0];
					}
				}
				else if (a.ai.misc == 1)
				{
					target[0]++;
					if (GameManager.CheckWallCollision(target[0], target[1]))
					{
						a.ai.misc = 0;
						SpecialFX.ShakeObject(a.GetGameSprite(), 2f);
						target[0] = a.gamePosition[0];
					}
				}
			}
			else if (a.ai.chaseWhenNotviewed)
			{
				// The actor moves toward the player only while the player is not facing it. When
				// faced, its target is its own tile, so it stays put.
				if (ActorManager.getActorAtIndex(0).invisible <= 0)
				{
					target = new int[2];
					target[0] = ActorManager.actors[0].gamePosition[0];
					target[1] = ActorManager.actors[0].gamePosition[1];
					if (ActorManager.actors[0].FacingPOsition(a.gamePosition[0], a.gamePosition[1]))
					{
						target[0] = a.gamePosition[0];
						target[1] = a.gamePosition[1];
					}
				}
			}
			if (target != null)
			{
				// An existing path is kept when it already ends on the target, or when it is
				// longer than 5 steps and ends within 3 tiles (Manhattan) of it. For example, a
				// 7-step path ending at (10,10) with target (11,12) is kept, because 1 + 2 = 3.
				if (a.GetPath() != null && a.GetPath().Count > 0)
				{
					int[] lastSpot = a.GetPath()[a.GetPath().Count - 1];
					if (lastSpot[0] == target[0] && lastSpot[1] == target[1])
					{
						return;
					}
					// These early returns also skip the step below, so desiredGamePosition is not
					// advanced on those calls.
					if (a.GetPath().Count > 5)
					{
						int xdif = Mathf.Abs(lastSpot[0] - target[0]);
						int ydif = Mathf.Abs(lastSpot[1] - target[1]);
						if (xdif + ydif <= 3)
						{
							return;
						}
					}
				}
				// The path is searched from the destination tile, not the current one, because the
				// destination is where the next step will start.
				a.SetPath(ast.GenerateTileDataBasedPaths(a.desiredGamePosition, target, GameManager.GetTileData()));
			}
		}
		// desiredGamePosition is set to the path's first element itself, so it and the path share
		// that array.
		if (a.GetPath() != null && a.GetPath().Count > 0)
		{
			a.desiredGamePosition = a.GetPath()[0];
			a.goalPosition = TileManager.GetVectForTilePosition(a.desiredGamePosition[0], a.desiredGamePosition[1]);
			// A pending prep animation is set back to 1 when a new step is taken.
			if (a.animateprepframe > 0)
			{
				a.animateprepframe = 1;
			}
		}
		else if (a.ai != null && a.ai.chase)
		{
			// Every chase call that ends with no path uses up one of the noMovement attempts set
			// by CLearNoMovement.
			a.noMovement--;
		}
	}

	/// <summary>
	/// Second step of the phase sequence: TriggerUpdate sets phase 1, this sets 2, CheckPathsPhase
	/// sets 3 and UpdatePhase sets 0. NEEDSUPDATE is cleared for every actor, whether on camera or
	/// not.
	/// </summary>
	private static void HandleAIPHase()
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			if (!TileManager.PointInCamera(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]))
			{
				ActorManager.actors[i].NEEDSUPDATE = false;
			}
			else
			{
				ActorManager.actors[i].NEEDSUPDATE = false;
				// Off-camera actors never get their cost reset here. The player (index 0) has its
				// cost reset but never gets AI, and actors with no noMovement left keep their
				// current destination.
				if (ActorManager.actors[i].movementCost <= 0)
				{
					ActorManager.actors[i].movementCost = ActorManager.actors[i].movementCostOG;
					if (i > 0 && ActorManager.actors[i].noMovement > 0)
					{
						ActorManager.HandleActorAi(ActorManager.actors[i]);
					}
				}
			}
		}
		ActorManager.phase = 2;
	}

	/// <summary>
	/// Cancels moves into walls, and for the player into special tiles, then turns moves that run
	/// into other actors into attacks. The same logic appears in Update's attackCheck pass.
	/// </summary>
	private static void CheckPathsPhase()
	{
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// Only the player is checked against special tiles. If CheckSpecialTilesAndCollided
			// returns true, the move is cancelled and the sprite snapped back.
			if (i == 0 && GameManager.CheckSpecialTilesAndCollided(ActorManager.actors[i]))
			{
				ActorManager.actors[i].ClearPath();
				ActorManager.actors[i].goalPosition = ActorManager.actors[i].GetPosition();
				ActorManager.actors[i].desiredGamePosition[0] = ActorManager.actors[i].gamePosition[0];
				ActorManager.actors[i].desiredGamePosition[1] = ActorManager.actors[i].gamePosition[1];
				ActorManager.ActorPositionSnap(ActorManager.actors[i]);
			}
			// A destination inside a wall is turned back into the current tile before the
			// positions are copied below.
			if (GameManager.CheckWallCollision(ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]))
			{
				ActorManager.actors[i].ClearPath();
				ActorManager.actors[i].goalPosition = ActorManager.actors[i].GetPosition();
				ActorManager.actors[i].desiredGamePosition[0] = ActorManager.actors[i].gamePosition[0];
				ActorManager.actors[i].desiredGamePosition[1] = ActorManager.actors[i].gamePosition[1];
				ActorManager.ActorPositionSnap(ActorManager.actors[i]);
			}
			// curr and des are fresh copies, so the move can be undone by assigning curr without
			// sharing the actor's own arrays.
			int[] curr = new int[2];
			int[] des = new int[2];
			curr[0] = ActorManager.actors[i].gamePosition[0];
			curr[1] = ActorManager.actors[i].gamePosition[1];
			des[0] = ActorManager.actors[i].desiredGamePosition[0];
			des[1] = ActorManager.actors[i].desiredGamePosition[1];
			bool hit = false;
			// An actor stuck onto another only re-marks its target as stuck and never attacks on
			// its own.
			if (ActorManager.actors[i].sticker != null)
			{
				ActorManager.actors[i].sticker.stuck = true;
			}
			else
			{
				int[] hitpos = new int[2];
				if (curr[0] != des[0] || curr[1] != des[1])
				{
					ActorManager.CheckForWeaponHit(ActorManager.actors[i], des[0], des[1]);
					CRActor attacker = ActorManager.actors[i];
					// Attack checks go from blocked destination, to head-on crossing, to ranged
					// reach. Only the first one that applies is used.
					if (ActorManager.CheckActorCollision(attacker, des[0], des[1]))
					{
						ActorManager.HitEnemyAtPos(attacker, des[0], des[1]);
						hitpos[0] = des[0];
						hitpos[1] = des[1];
						hit = true;
					}
					else if (ActorManager.CheckForActorsSwappingSpots(attacker))
					{
						// In a crossing the enemy is heading for the attacker's current tile, so
						// the hit is aimed there.
						ActorManager.HitEnemyAtPos(attacker, curr[0], curr[1]);
						hitpos[0] = des[0];
						hitpos[1] = des[1];
						hit = true;
					}
					else
					{
						CRActor rng = ActorManager.CHeckForRangedWeaponUse(attacker, des[0], des[1]);
						if (rng != null)
						{
							ActorManager.HitEnemyAtPos(attacker, rng.desiredGamePosition[0], rng.desiredGamePosition[1]);
							hit = true;
							hitpos[0] = rng.gamePosition[0];
							hitpos[1] = rng.gamePosition[1];
						}
					}
				}
				// A hit cancels the step: the attacker stays on its tile and is snapped back.
				if (hit)
				{
					ActorManager.actors[i].ClearPath();
					ActorManager.actors[i].desiredGamePosition = curr;
					ActorManager.actors[i].goalPosition = TileManager.GetVectForTilePosition(curr[0], curr[1]);
					ActorManager.ActorPositionSnap(ActorManager.actors[i]);
					// hitpos stays (0,0) when nothing was recorded. Because both coordinates must
					// be non-zero, a hit on row 0 or column 0 also starts no fire.
					if (hitpos[0] != 0 && hitpos[1] != 0 && ActorManager.actors[i].GetWeapon().GetWeapon().onFire)
					{
						GameManager.AddFireToSpot(hitpos[0], hitpos[1]);
					}
				}
			}
		}
		ActorManager.phase = 3;
	}

	/// <summary>
	/// Last step of the phase sequence: removes dead actors, glides sprites toward their goals, and
	/// handles arrival on stairs. It then sets phase back to 0.
	/// </summary>
	private static void UpdatePhase()
	{
		List<CRActor> deaths = new List<CRActor>();
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// An actor with HP 0 or less counts as dead unless it is attacking without a sticker.
			// In that case its removal is put off to a later frame.
			bool died = false;
			if (ActorManager.actors[i].HP <= 0)
			{
				died = true;
			}
			if (ActorManager.actors[i].attackPosition != null && ActorManager.actors[i].sticker == null)
			{
				died = false;
			}
			if (died)
			{
				FSoundManager.PlaySound("kill", 0.1f);
				// gamePosition and desiredGamePosition become the same array, so a later change to
				// one also changes the other.
				ActorManager.actors[i].gamePosition = ActorManager.actors[i].desiredGamePosition;
				ActorManager.ActorPositionSnap(ActorManager.actors[i]);
				deaths.Add(ActorManager.actors[i]);
				if (ActorManager.actors[i].sticker != null)
				{
					ActorManager.actors[i].sticker.movementCost = ActorManager.actors[i].sticker.movementCostOG;
					ActorManager.actors[i].sticker.stuck = false;
					ActorManager.actors[i].sticker = null;
				}
				// A swapNPC death builds the replacement from its spawn string and gives it the
				// dead actor's tiles, path, goal and cost. It is added with AddActor, and because
				// the loop reads Count each round, the new actor is processed in this same pass.
				if (ActorManager.actors[i].swapNPC != null)
				{
					CRActor npc = CRMasterGenerator.GetActorByString(ActorManager.actors[i].swapNPC);
					npc.gamePosition = ActorManager.actors[i].gamePosition;
					npc.desiredGamePosition = ActorManager.actors[i].desiredGamePosition;
					npc.SetPath(ActorManager.actors[i].GetPath());
					npc.goalPosition = ActorManager.actors[i].goalPosition;
					npc.SetPosition(ActorManager.actors[i].GetDesiredPosition());
					npc.SetDesiredPosition(ActorManager.actors[i].GetDesiredPosition());
					npc.NEEDSUPDATE = ActorManager.actors[i].NEEDSUPDATE;
					npc.movementCost = ActorManager.actors[i].movementCost;
					ActorManager.AddActor(npc);
					TileManager.GetActiveContainer().AddChild(npc);
					npc.sortZ = ActorManager.actors[i].sortZ;
					// The loot is dropped from the actor, so a swapped actor leaves no item
					// behind.
					ActorManager.actors[i].loot = null;
					npc.Animate();
					ActorManager.ActorPositionSnap(npc);
					SpecialFX.FlashObject(npc.GetGameSprite(), Color.white, 1.8f);
				}
				else if (ActorManager.actors[i].loot != null && ActorManager.actors[i].loot.Count > 0)
				{
					// Otherwise the first loot item is placed on the death tile.
					ActorManager.actors[i].loot[0].gamePosition = ActorManager.actors[i].gamePosition;
				}
			}
			ActorManager.actors[i].Animate();
			// goalPosition Vector2.zero means "no goal", so actors without one are not moved.
			if (ActorManager.actors[i].goalPosition != ActorManager.actors[i].GetPosition() && ActorManager.actors[i].goalPosition != Vector2.zero)
			{
				Vector2 currPoint = ActorManager.actors[i].GetPosition();
				Vector2 nextPoint = CRMover.GetPointStraightLineBetweenTwoPoints(ActorManager.actors[i].GetPosition(), ActorManager.actors[i].goalPosition, 50f);
				ActorManager.actors[i].SetDesiredPosition(nextPoint);
				Vector2 toSet = ActorManager.actors[i].GetDesiredPosition();
				if (currPoint.x < ActorManager.actors[i].goalPosition.x && toSet.x > ActorManager.actors[i].goalPosition.x)
				{
					toSet.x = ActorManager.actors[i].goalPosition.x;
				}
				else if (currPoint.x > ActorManager.actors[i].goalPosition.x && toSet.x < ActorManager.actors[i].goalPosition.x)
				{
					toSet.x = ActorManager.actors[i].goalPosition.x;
				}
				if (currPoint.y < ActorManager.actors[i].goalPosition.y && toSet.y > ActorManager.actors[i].goalPosition.y)
				{
					toSet.y = ActorManager.actors[i].goalPosition.y;
				}
				else if (currPoint.y > ActorManager.actors[i].goalPosition.y && toSet.y < ActorManager.actors[i].goalPosition.y)
				{
					toSet.y = ActorManager.actors[i].goalPosition.y;
				}
				// Within 1.1 units the sprite snaps to the goal. A burning actor then sets fire to
				// the tile it arrived on, and the snap refreshes its room, water and items.
				if (Vector2.Distance(ActorManager.actors[i].goalPosition, ActorManager.actors[i].GetPosition()) <= 1.1f)
				{
					ActorManager.actors[i].SetDesiredPosition(ActorManager.actors[i].goalPosition);
					ActorManager.actors[i].SetGamespriteToOrigin();
					if (ActorManager.actors[i].onFire)
					{
						GameManager.AddFireToSpot(ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]);
					}
					ActorManager.ActorPositionSnap(ActorManager.actors[i]);
					// Only the player reacts to stairs. An AtStairs value of 2 starts the level
					// change and returns at once, which skips the death removal below. Any other
					// positive value shows a text and a fail sound.
					if (i == 0 && GameManager.AtStairs(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]) > 0)
					{
						if (GameManager.AtStairs(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]) == 2)
						{
							TileManager.fadeOut = true;
							GameManager.NEWLEVEL = true;
							TileManager.fadeIn = true;
							FSoundManager.PlaySound("endlevel", 0.1f);
							return;
						}
						TextFX tfxsamelevel = new TextFX(TextStrings.GetTextByInt(25), Vector2.zero, Color.white);
						FSoundManager.PlaySound("fail", 0.1f);
						tfxsamelevel.y += 4f;
						tfxsamelevel.AddOutline(Color.black);
						ActorManager.actors[i].AddChild(tfxsamelevel);
						SpecialFX.runTextEffect(tfxsamelevel);
					}
				}
				ActorManager.actors[i].SetAtDesiredPosition();
			}
		}
		// Dead actors are removed after the loop so that list indices do not shift while it runs.
		// A swapped actor vanishes silently because its replacement is already on screen; any
		// other gets a death effect.
		for (int j = 0; j < deaths.Count; j++)
		{
			if (deaths[j].swapNPC != null)
			{
				deaths[j].RemoveAllChildren();
				deaths[j].RemoveFromContainer();
			}
			else
			{
				SpecialFX.AddDeath(deaths[j]);
			}
			ActorManager.actors.Remove(deaths[j]);
		}
		ActorManager.phase = 0;
	}

	/// <summary>
	/// Main per-frame entry. Sprites glide toward their goals; once at rest, actors with pending
	/// turn work complete a step or choose a new one. After a TriggerUpdate, teammate conflicts and
	/// attacks are resolved once.
	/// </summary>
	public static void Update()
	{
		// flag is reset here and set again whenever an actor has turn work this frame, so after
		// Update it tells whether the turn is still being resolved.
		ActorManager.flag = false;
		// Fires keep animating during a fade-out, but nothing else in the turn advances until it
		// ends.
		ActorManager.UpdateFires();
		if (TileManager.fadeOut)
		{
			return;
		}
		List<CRActor> deaths = new List<CRActor>();
		for (int i = 0; i < ActorManager.actors.Count; i++)
		{
			// An actor stuck onto another copies the values of its target's current and
			// destination tiles each frame, so it moves along with the target.
			if (ActorManager.actors[i].sticker != null)
			{
				ActorManager.actors[i].gamePosition[0] = ActorManager.actors[i].sticker.gamePosition[0];
				ActorManager.actors[i].gamePosition[1] = ActorManager.actors[i].sticker.gamePosition[1];
				ActorManager.actors[i].desiredGamePosition[0] = ActorManager.actors[i].sticker.desiredGamePosition[0];
				ActorManager.actors[i].desiredGamePosition[1] = ActorManager.actors[i].sticker.desiredGamePosition[1];
			}
			// This AI stands still and shows its stand pose whenever the player faces it.
			if (ActorManager.actors[i].ai != null && ActorManager.actors[i].ai.chaseWhenNotviewed)
			{
				if (ActorManager.actors[0].FacingPOsition(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]))
				{
					ActorManager.actors[i].showStand = true;
					ActorManager.actors[i].SetStand();
				}
				else
				{
					ActorManager.actors[i].showStand = false;
				}
			}
			bool flag = false;
			if (ActorManager.actors[i].HP <= 0)
			{
				flag = true;
			}
			// Same removal rule as UpdatePhase: an attacking actor without a sticker is not
			// removed yet.
			if (ActorManager.actors[i].attackPosition != null && ActorManager.actors[i].sticker == null)
			{
				flag = false;
			}
			if (flag)
			{
				FSoundManager.PlaySound("kill", 0.1f);
				ActorManager.actors[i].gamePosition = ActorManager.actors[i].desiredGamePosition;
				ActorManager.ActorPositionSnap(ActorManager.actors[i]);
				deaths.Add(ActorManager.actors[i]);
				if (ActorManager.actors[i].sticker != null)
				{
					ActorManager.actors[i].sticker.movementCost = ActorManager.actors[i].sticker.movementCostOG;
					ActorManager.actors[i].sticker.stuck = false;
					ActorManager.actors[i].sticker = null;
				}
				if (ActorManager.actors[i].swapNPC != null)
				{
					CRActor npc = CRMasterGenerator.GetActorByString(ActorManager.actors[i].swapNPC);
					npc.gamePosition = ActorManager.actors[i].gamePosition;
					npc.desiredGamePosition = ActorManager.actors[i].desiredGamePosition;
					npc.SetPath(ActorManager.actors[i].GetPath());
					npc.goalPosition = ActorManager.actors[i].goalPosition;
					npc.SetPosition(ActorManager.actors[i].GetDesiredPosition());
					npc.SetDesiredPosition(ActorManager.actors[i].GetDesiredPosition());
					npc.NEEDSUPDATE = ActorManager.actors[i].NEEDSUPDATE;
					npc.movementCost = ActorManager.actors[i].movementCost;
					ActorManager.AddActor(npc);
					TileManager.GetActiveContainer().AddChild(npc);
					npc.sortZ = ActorManager.actors[i].sortZ;
					ActorManager.actors[i].loot = null;
					npc.Animate();
					ActorManager.ActorPositionSnap(npc);
					SpecialFX.FlashObject(npc.GetGameSprite(), Color.white, 1.8f);
				}
				else if (ActorManager.actors[i].loot != null && ActorManager.actors[i].loot.Count > 0)
				{
					ActorManager.actors[i].loot[0].gamePosition = ActorManager.actors[i].gamePosition;
				}
				// When the player dies, every other actor is released and detached by
				// DeleteAllButPlayerActor. That includes any already queued in deaths, so the
				// queue is emptied to avoid a second removal.
				if (i == 0)
				{
					deaths.Clear();
					ActorManager.DeleteAllButPlayerActor();
					// The player's sprite moves from the tile container to the stage and keeps its
					// screen position through the coordinate conversion. It is drawn at depth 20
					// for the game-over view, and the method returns.
					Vector2 localized_player_position = Futile.stage.OtherToLocal(ActorManager.actors[i].container, ActorManager.actors[i].GetPosition());
					ActorManager.actors[i].RemoveFromContainer();
					ActorManager.actors[i].SetPosition(localized_player_position);
					Futile.stage.AddChild(ActorManager.actors[i]);
					ActorManager.actors[i].sortZ = 20f;
					GameManager.gameOver = ActorManager.actors[i];
					GameManager.currentLevel = -1;
					return;
				}
			}
			// Off-camera actors drop their pending turn. TriggerUpdate still lowers their
			// movementCost, though.
			if (!TileManager.PointInCamera(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]))
			{
				ActorManager.actors[i].NEEDSUPDATE = false;
			}
			else
			{
				ActorManager.actors[i].Animate();
				// While a win is set, actors still animate but neither move nor take turns.
				if (GameManager.win == null)
				{
					// Worn armor used up by DamageActor is removed here.
					if (ActorManager.actors[i].armor != null && ActorManager.actors[i].armor.GetArmor().value <= 0)
					{
						ActorManager.actors[i].armor = null;
					}
					// Actors still gliding toward their goal do no turn work this frame.
					if (ActorManager.actors[i].goalPosition != ActorManager.actors[i].GetPosition() && ActorManager.actors[i].goalPosition != Vector2.zero)
					{
						Vector2 currPoint = ActorManager.actors[i].GetPosition();
						Vector2 nextPoint = CRMover.GetPointStraightLineBetweenTwoPoints(ActorManager.actors[i].GetPosition(), ActorManager.actors[i].goalPosition, 50f);
						ActorManager.actors[i].SetDesiredPosition(nextPoint);
						Vector2 toSet = ActorManager.actors[i].GetDesiredPosition();
						if (currPoint.x < ActorManager.actors[i].goalPosition.x && toSet.x > ActorManager.actors[i].goalPosition.x)
						{
							toSet.x = ActorManager.actors[i].goalPosition.x;
						}
						else if (currPoint.x > ActorManager.actors[i].goalPosition.x && toSet.x < ActorManager.actors[i].goalPosition.x)
						{
							toSet.x = ActorManager.actors[i].goalPosition.x;
						}
						if (currPoint.y < ActorManager.actors[i].goalPosition.y && toSet.y > ActorManager.actors[i].goalPosition.y)
						{
							toSet.y = ActorManager.actors[i].goalPosition.y;
						}
						else if (currPoint.y > ActorManager.actors[i].goalPosition.y && toSet.y < ActorManager.actors[i].goalPosition.y)
						{
							toSet.y = ActorManager.actors[i].goalPosition.y;
						}
						// At arrival a burning actor leaves fire, but unlike UpdatePhase there is
						// no snap here. The step is completed on a later frame by the NEEDSUPDATE
						// branch below.
						if (Vector2.Distance(ActorManager.actors[i].goalPosition, ActorManager.actors[i].GetPosition()) <= 1.1f)
						{
							ActorManager.actors[i].SetDesiredPosition(ActorManager.actors[i].goalPosition);
							ActorManager.actors[i].SetGamespriteToOrigin();
							if (ActorManager.actors[i].onFire)
							{
								GameManager.AddFireToSpot(ActorManager.actors[i].desiredGamePosition[0], ActorManager.actors[i].desiredGamePosition[1]);
							}
						}
						ActorManager.actors[i].SetAtDesiredPosition();
					}
					else if (ActorManager.actors[i].NEEDSUPDATE)
					{
						// Set when at least one visible, resting actor had turn work this frame.
						ActorManager.flag = true;
						// A resting actor whose destination differs from its tile completes one
						// step here. Each status counter goes down by one, and the snap moves it
						// onto the new tile.
						if (ActorManager.actors[i].gamePosition[0] != ActorManager.actors[i].desiredGamePosition[0] || ActorManager.actors[i].gamePosition[1] != ActorManager.actors[i].desiredGamePosition[1])
						{
							if (ActorManager.actors[i].invulnerableFrames > 0)
							{
								ActorManager.actors[i].invulnerableFrames--;
							}
							if (ActorManager.actors[i].confused > 0)
							{
								ActorManager.actors[i].confused--;
							}
							if (ActorManager.actors[i].invisible > 0)
							{
								ActorManager.actors[i].invisible--;
							}
							ActorManager.ActorPositionSnap(ActorManager.actors[i]);
							// Water makes the next step cost one extra turn. For example,
							// movementCostOG 1 becomes 2, so two TriggerUpdate calls are needed.
							if (ActorManager.actors[i].waterLevel > 0)
							{
								ActorManager.actors[i].movementCost = ActorManager.actors[i].movementCostOG + 1;
							}
							ActorManager.actors[i].ClearPath();
							if (ActorManager.actors[i].ai != null && ActorManager.actors[i].GetPath() != null && ActorManager.actors[i].GetPath().Count > 0)
							{
								ActorManager.actors[i].GetPath().RemoveAt(0);
							}
							ActorManager.actors[i].NEEDSUPDATE = false;
							Trap trap = GameManager.GetTrapAtSpot(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]);
							trap = null;
							if (trap != null && trap.active)
							{
								ActorManager.DamageActor(trap.power, ActorManager.actors[i]);
								if (i == 0)
								{
									GameManager.ShakeIt(4);
								}
								FXObject explosion = new FXObject();
								explosion.CallSmallExplode();
								explosion.y -= 3f;
								ActorManager.actors[i].AddChild(explosion);
								SpecialFX.runSpecialEffect(explosion);
								UI_Hud.killedBy = TextStrings.GetTextByInt(24);
							}
							// Same stairs handling as in UpdatePhase: value 2 ends the level and
							// returns before attacks and death removal.
							if (i == 0 && GameManager.AtStairs(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]) > 0)
							{
								if (GameManager.AtStairs(ActorManager.actors[i].gamePosition[0], ActorManager.actors[i].gamePosition[1]) == 2)
								{
									TileManager.fadeOut = true;
									GameManager.NEWLEVEL = true;
									TileManager.fadeIn = true;
									FSoundManager.PlaySound("endlevel", 0.1f);
									return;
								}
								TextFX tfxsamelevel = new TextFX(TextStrings.GetTextByInt(25), Vector2.zero, Color.white);
								FSoundManager.PlaySound("fail", 0.1f);
								tfxsamelevel.y += 4f;
								tfxsamelevel.AddOutline(Color.black);
								ActorManager.actors[i].AddChild(tfxsamelevel);
								SpecialFX.runTextEffect(tfxsamelevel);
							}
						}
						else
						{
							// A resting actor with no pending step either picks a new move once
							// its cost has run out, or otherwise may play a prep animation.
							ActorManager.actors[i].holdAnimation = false;
							ActorManager.actors[i].prevMovementCost = ActorManager.actors[i].movementCost;
							// NEEDSUPDATE is not cleared in this branch, so the actor is handled
							// again on later frames of the same turn.
							if (ActorManager.actors[i].movementCost <= 0)
							{
								ActorManager.actors[i].movementCost = ActorManager.actors[i].movementCostOG;
								// A stuck actor loses a turn: the stuck flag is cleared and the
								// cost is set one above the base.
								if (ActorManager.actors[i].stuck)
								{
									ActorManager.actors[i].stuck = false;
									ActorManager.actors[i].movementCost = ActorManager.actors[i].movementCostOG + 1;
								}
								// A new path is requested when the actor has none. Rollers always
								// re-run the AI, which keeps the end of their current path.
								bool needsNewPath = false;
								if (ActorManager.actors[i].GetPath() == null || ActorManager.actors[i].GetPath().Count <= 0)
								{
									needsNewPath = true;
								}
								if (ActorManager.actors[i].ai != null && ActorManager.actors[i].ai.roll && ActorManager.actors[i].GetPath() != null && ActorManager.actors[i].GetPath().Count > 0)
								{
									needsNewPath = true;
								}
								// The player (index 0) never gets AI here, and actors with no
								// noMovement left stop choosing moves.
								if (i > 0 && needsNewPath && ActorManager.actors[i].noMovement > 0)
								{
									ActorManager.HandleActorAi(ActorManager.actors[i]);
									if (ActorManager.actors[i].GetPath() != null && ActorManager.actors[i].GetPath().Count > 0)
									{
										// Teammates earlier in the list take priority. If one
										// already has the same goal, this actor's move is
										// cancelled and it is snapped back, so two allies never
										// head for one tile.
										for (int j = i - 1; j > -1; j--)
										{
											int[] tar = new int[2];
											int[] tardes = new int[2];
											tar[0] = ActorManager.actors[i].gamePosition[0];
											tar[1] = ActorManager.actors[i].gamePosition[1];
											tardes[0] = ActorManager.actors[i].desiredGamePosition[0];
											tardes[1] = ActorManager.actors[i].desiredGamePosition[1];
											CRActor a = ActorManager.actors[j];
											if (a.team == ActorManager.actors[i].team && a.goalPosition[0] == ActorManager.actors[i].goalPosition[0] && a.goalPosition[1] == ActorManager.actors[i].goalPosition[1])
											{
												ActorManager.actors[i].ClearPath();
												ActorManager.actors[i].desiredGamePosition = tar;
												ActorManager.actors[i].goalPosition = TileManager.GetVectForTilePosition(tar[0], tar[1]);
												ActorManager.ActorPositionSnap(ActorManager.actors[i]);
												break;
											}
										}
									}
								}
							}
							else
							{
								// The prep animation plays only on the turn before acting (cost
								// exactly 1), for actors that act less often than every turn, when
								// they are not attacking and not in the stand pose.
								if (ActorManager.actors[i].NEEDSUPDATE && ActorManager.actors[i].movementCost == 1 && ActorManager.actors[i].movementCostOG > 1 && ActorManager.actors[i].movementCostOG > 1 && ActorManager.actors[i].attackPosition == null && !ActorManager.actors[i].showStand)
								{
									// An actor already in a prep animation has its counter set to
									// 2. A ranged weapon with a straight line to the player gets
									// the shooting prep instead of the normal one.
									if (ActorManager.actors[i].animateprepframe > 0)
									{
										ActorManager.actors[i].animateprepframe = 2;
									}
									else if (ActorManager.actors[i].GetWeapon() != null && ActorManager.actors[i].GetWeapon().GetWeapon().length > 1 && ActorManager.LineOfSight(ActorManager.actors[i], ActorManager.actors[0]))
									{
										ActorManager.actors[i].ShootPrepFrame();
									}
									else
									{
										ActorManager.actors[i].PrepFrame();
									}
								}
								ActorManager.actors[i].NEEDSUPDATE = false;
							}
						}
					}
				}
			}
		}
		// Runs once after each TriggerUpdate. All teammate conflicts are settled first, so the
		// attack pass sees the final destinations.
		if (ActorManager.attackCheck)
		{
			for (int k = 0; k < ActorManager.actors.Count; k++)
			{
				int[] origStartPos = new int[2];
				int[] origEndPos = new int[2];
				origStartPos[0] = ActorManager.actors[k].gamePosition[0];
				origStartPos[1] = ActorManager.actors[k].gamePosition[1];
				origEndPos[0] = ActorManager.actors[k].desiredGamePosition[0];
				origEndPos[1] = ActorManager.actors[k].desiredGamePosition[1];
				CRActor attacker = ActorManager.actors[k];
				// Moving into a tile a teammate is heading for cancels the move and snaps the
				// actor back.
				if (ActorManager.CheckActorCollisionWithTeammate(attacker, origEndPos[0], origEndPos[1]))
				{
					attacker.ClearPath();
					attacker.desiredGamePosition = origStartPos;
					attacker.goalPosition = TileManager.GetVectForTilePosition(origStartPos[0], origStartPos[1]);
					ActorManager.ActorPositionSnap(attacker);
				}
			}
			// Same collision, crossing and ranged attack logic as CheckPathsPhase, run over every
			// actor whether on camera or not.
			for (int l = 0; l < ActorManager.actors.Count; l++)
			{
				int[] origStartPos2 = new int[2];
				int[] origEndPos2 = new int[2];
				origStartPos2[0] = ActorManager.actors[l].gamePosition[0];
				origStartPos2[1] = ActorManager.actors[l].gamePosition[1];
				origEndPos2[0] = ActorManager.actors[l].desiredGamePosition[0];
				origEndPos2[1] = ActorManager.actors[l].desiredGamePosition[1];
				bool hit = false;
				// An actor stuck onto another only re-marks its target as stuck and makes no
				// attack.
				if (ActorManager.actors[l].sticker != null)
				{
					ActorManager.actors[l].sticker.stuck = true;
				}
				else
				{
					int[] hitpos = new int[2];
					if (origStartPos2[0] != origEndPos2[0] || origStartPos2[1] != origEndPos2[1])
					{
						ActorManager.CheckForWeaponHit(ActorManager.actors[l], origEndPos2[0], origEndPos2[1]);
						CRActor attacker = ActorManager.actors[l];
						if (ActorManager.CheckActorCollision(attacker, origEndPos2[0], origEndPos2[1]))
						{
							ActorManager.HitEnemyAtPos(attacker, origEndPos2[0], origEndPos2[1]);
							hitpos[0] = origEndPos2[0];
							hitpos[1] = origEndPos2[1];
							hit = true;
						}
						else if (ActorManager.CheckForActorsSwappingSpots(attacker))
						{
							ActorManager.HitEnemyAtPos(attacker, origStartPos2[0], origStartPos2[1]);
							hitpos[0] = origEndPos2[0];
							hitpos[1] = origEndPos2[1];
							hit = true;
						}
						else
						{
							CRActor rng = ActorManager.CHeckForRangedWeaponUse(attacker, origEndPos2[0], origEndPos2[1]);
							if (rng != null)
							{
								ActorManager.HitEnemyAtPos(attacker, rng.desiredGamePosition[0], rng.desiredGamePosition[1]);
								hit = true;
								hitpos[0] = rng.gamePosition[0];
								hitpos[1] = rng.gamePosition[1];
							}
						}
					}
					if (hit)
					{
						ActorManager.actors[l].ClearPath();
						ActorManager.actors[l].desiredGamePosition = origStartPos2;
						ActorManager.actors[l].goalPosition = TileManager.GetVectForTilePosition(origStartPos2[0], origStartPos2[1]);
						ActorManager.ActorPositionSnap(ActorManager.actors[l]);
						// hitpos stays (0,0) when nothing was recorded, and the check needs both
						// coordinates non-zero before a burning weapon sets fire.
						if (hitpos[0] != 0 && hitpos[1] != 0 && ActorManager.actors[l].GetWeapon().GetWeapon().onFire)
						{
							GameManager.AddFireToSpot(hitpos[0], hitpos[1]);
						}
					}
				}
			}
			// Cleared so the pass runs only once per turn.
			ActorManager.attackCheck = false;
		}
		// Dead actors are removed only after all loops, so indices stayed valid while they ran. A
		// swapped actor vanishes silently; any other gets a death effect.
		for (int j2 = 0; j2 < deaths.Count; j2++)
		{
			if (deaths[j2].swapNPC != null)
			{
				deaths[j2].RemoveAllChildren();
				deaths[j2].RemoveFromContainer();
			}
			else
			{
				SpecialFX.AddDeath(deaths[j2]);
			}
			ActorManager.actors.Remove(deaths[j2]);
		}
	}

	/// <summary>
	/// Set by TriggerUpdate and cleared by Update after its single attack pass.
	/// </summary>
	public static bool attackCheck;

	/// <summary>
	/// True after an Update in which at least one visible, resting actor still had turn work.
	/// </summary>
	public static bool flag = false;

	/// <summary>
	/// Index 0 is treated as the player throughout: it is skipped by saving, kept by
	/// DeleteAllButPlayerActor, given HUD feedback in DamageActor and ActorPositionSnap, and never
	/// run through the AI.
	/// </summary>
	private static List<CRActor> actors = new List<CRActor>();

	/// <summary>
	/// Fires are updated and lit only while their tile is inside the camera, and are detached by
	/// ClearFires.
	/// </summary>
	public static List<Fire> fires = new List<Fire>();

	/// <summary>
	/// Set to 1 by TriggerUpdate, then to 2, 3 and 0 by HandleAIPHase, CheckPathsPhase and
	/// UpdatePhase. Update itself does not read it.
	/// </summary>
	public static int phase;
}
