/*
 * Keeps a fixed grid of on-screen tile sprites, sized to the screen plus a three-tile margin, and
 * each update points it at the window of map cells around a centre cell. UpdateTiles copies each
 * visible cell's texture, collision, stairs and light into the sprites, and brings traps, fires
 * and loot into play as their cells come into view. HandleShadowCounter recomputes light from
 * actor light sources on a timer and, during fadeOut, lowers every cell's desired light one step
 * per tick. SetupTiles must run first, because the other methods read the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileManager
{
	private static FContainer activeContainer;

	/// <summary>
	/// Tile size in pixels, used both to size the grid and to convert map cells into positions.
	/// </summary>
	private static int tileWidth = 16;

	private static int tileHeight = 16;

	private static TileManager instance;

	public static bool fadeOut;

	public static bool fadeIn;

	/// <summary>
	/// The sprite window, indexed [column, row]. It is null until SetupTiles runs and again after
	/// ClearTiles.
	/// </summary>
	private static CRTile[,] tiles;

	public static int fadeLEvel = 0;

	/// <summary>
	/// Seconds left until the next fade step. It is reset to fadeCounterOG after each step.
	/// </summary>
	public static float fadeCounter = 0.04f;

	public static float fadeCounterOG = 0.04f;

	public static float originalFade = 0.04f;

	private static float shadowCounterOG = 0.18f;

	private static float shadowCounter = 0f;

	/// <summary>
	/// Counts fade-in steps; fade-in ends once five steps have passed.
	/// </summary>
	public static int fadeInAMT = 0;

	public static List<Trap> traps;

	public static int TileWidth()
	{
		return tileWidth;
	}

	public static int TileHeight()
	{
		return tileHeight;
	}

	public static int ArrayWidth()
	{
		return tiles.GetLength(0);
	}

	public static int ArrayHeight()
	{
		return tiles.GetLength(1);
	}

	public static void AddTrapToList(Trap a)
	{
		traps.Add(a);
	}

	public static void CalculateLight(CRMap map, List<LightSource> sources)
	{
		if (fadeOut)
		{
			return;
		}
		// Every cell is darkened first, then each source lights its area on top, receiving its
		// index in the list.
		map.SetTilesDark();
		if (fadeOut)
		{
			LightSource lightSource = new LightSource();
			lightSource.trackedPosition = new int[2];
			sources.Add(lightSource);
		}
		for (int i = 0; i < sources.Count; i++)
		{
			sources[i].LightUp(map, i);
		}
		// Restarting the timer delays the next recalculation by 0.18 seconds, or less while a fade
		// speeds up the countdown.
		shadowCounter = shadowCounterOG;
	}

	public static void HandleShadowCounter(CRMap map, int curx, int cury)
	{
		int num = 1;
		// The countdown loses one frame time here, and both fade modes subtract it twice more, so
		// light refreshes about three times as often while fading.
		shadowCounter -= Time.deltaTime / (float)num;
		if (fadeOut)
		{
			int num2 = 0;
			shadowCounter -= Time.deltaTime / (float)num;
			shadowCounter -= Time.deltaTime / (float)num;
			fadeCounter -= Time.deltaTime;
			if (GameManager.gameOver != null || GameManager.win != null)
			{
				// While a game-over or win is set, half the frame time is given back, so fade
				// steps take twice as long.
				fadeCounter += Time.deltaTime / 2f;
			}
			if (fadeCounter <= 0f)
			{
				fadeCounter = fadeCounterOG;
				fadeLEvel++;
				// Each step lowers every cell's desiredLight by one, clamped at zero. num2 counts
				// cells that were lit before the step: a cell at 1 still counts as it drops to 0,
				// so fade-out ends only on a later step where every cell starts at 0.
				for (int i = 0; i < map.tiles.GetLength(0); i++)
				{
					for (int j = 0; j < map.tiles.GetLength(1); j++)
					{
						map.tiles[i, j].desiredLight--;
						if (map.tiles[i, j].desiredLight < 0)
						{
							map.tiles[i, j].desiredLight = 0;
							continue;
						}
						num2++;
					}
				}
				// Fade-out never ends on its own while a game-over or win is set, which leaves the
				// map dark.
				if (num2 <= 0 && GameManager.gameOver == null && GameManager.win == null)
				{
					fadeOut = false;
					if (fadeIn)
					{
						// A fade-in that was waiting during fade-out starts its first step with a
						// full counter.
						fadeCounter = fadeCounterOG;
					}
				}
			}
		}
		else if (fadeIn)
		{
			shadowCounter -= Time.deltaTime / (float)num;
			shadowCounter -= Time.deltaTime / (float)num;
			// Fade-in counts at half speed: 0.04 seconds per step doubles to 0.08, so five steps
			// take about 0.4 seconds.
			fadeCounter -= Time.deltaTime / 2f;
			if (fadeCounter <= 0f)
			{
				fadeCounter = fadeCounterOG;
				fadeInAMT++;
				if (fadeInAMT >= 5)
				{
					fadeInAMT = 0;
					fadeIn = false;
				}
			}
		}
		if (shadowCounter <= 0f)
		{
			List<LightSource> list = new List<LightSource>();
			if (!fadeOut)
			{
				ActorManager.AddLightSourceToArray(list);
			}
			// During fade-out, CalculateLight returns at once, so desiredLight changes only
			// through the fade steps above.
			CalculateLight(map, list);
			TileData[,] array = map.tiles;
			// The window is centred on curx and cury, then clamped to stay inside the map. For
			// example, a 23-column grid with curx 5 gives 5 - 11 = -6, clamped to 0. On a
			// 100-column map the largest start is 100 - 1 - 23 = 76, so curx 95 gives 84, clamped
			// to 76.
			int num3 = curx - tiles.GetLength(0) / 2;
			int num4 = cury - tiles.GetLength(1) / 2;
			if (num4 < 0)
			{
				num4 = 0;
			}
			else if (num4 > array.GetLength(1) - 1 - tiles.GetLength(1))
			{
				num4 = array.GetLength(1) - 1 - tiles.GetLength(1);
			}
			if (num3 < 0)
			{
				num3 = 0;
			}
			else if (num3 > array.GetLength(0) - 1 - tiles.GetLength(0))
			{
				num3 = array.GetLength(0) - 1 - tiles.GetLength(0);
			}
			int num5 = num3;
			int num6 = num4;
			for (int k2 = 0; k2 < tiles.GetLength(0); k2++)
			{
				for (int l = 0; l < tiles.GetLength(1); l++)
				{
					if (!map.OutOfBounds(num5, num6))
					{
						int num7 = array[num5, num6].desiredLight;
						// The sprite's finalLight after UpdateShadow is written back into the
						// cell's light, which UpdateTiles later passes to UpdateShadow.
						tiles[k2, l].UpdateShadow(num7);
						array[num5, num6].light = tiles[k2, l].finalLight;
					}
					num6++;
				}
				num6 = num4;
				num5++;
			}
		}
	}

	public static void UpdateTiles(CRMap map, int curx, int cury)
	{
		TileData[,] array = map.tiles;
		// This uses the same clamped window as HandleShadowCounter, so sprites and lighting refer
		// to the same cells.
		int num = curx - tiles.GetLength(0) / 2;
		int num2 = cury - tiles.GetLength(1) / 2;
		if (num2 < 0)
		{
			num2 = 0;
		}
		else if (num2 > array.GetLength(1) - 1 - tiles.GetLength(1))
		{
			num2 = array.GetLength(1) - 1 - tiles.GetLength(1);
		}
		if (num < 0)
		{
			num = 0;
		}
		else if (num > array.GetLength(0) - 1 - tiles.GetLength(0))
		{
			num = array.GetLength(0) - 1 - tiles.GetLength(0);
		}
		int num3 = num;
		int num4 = num2;
		for (int i = 0; i < tiles.GetLength(0); i++)
		{
			for (int j = 0; j < tiles.GetLength(1); j++)
			{
				if (map.OutOfBounds(num3, num4))
				{
					tiles[i, j].isVisible = false;
					tiles[i, j].ClearExtra();
				}
				else
				{
					if (array[num3, num4].trap != null)
					{
						// A trap that is not yet in the scene container is being seen for the
						// first time: it learns its cell, is placed and drawn, and is added to
						// traps.
						if (array[num3, num4].trap.container != GetActiveContainer())
						{
							array[num3, num4].trap.spot[0] = num3;
							array[num3, num4].trap.spot[1] = num4;
							GetActiveContainer().AddChild(array[num3, num4].trap);
							array[num3, num4].trap.SetPosition(GetVectForTilePosition(num3, num4));
							array[num3, num4].trap.sortZ = 2f;
							GameManager.AddTempSprite(array[num3, num4].trap);
							// A trap with negative activeRounds gets zero to nine extra timer
							// ticks, which offsets its cycle from other traps placed at the same
							// time.
							if (array[num3, num4].trap.activeRounds < 0)
							{
								int num5 = Random.Range(0, 10);
								for (int k = 0; k < num5; k++)
								{
									array[num3, num4].trap.UpdateTimer();
								}
							}
							traps.Add(array[num3, num4].trap);
						}
						// Every trap in view ticks once per UpdateTiles call, so trap timers
						// advance per call, not per second.
						array[num3, num4].trap.UpdateTimer();
						// An expired trap leaves a white-gas effect at its position and is removed
						// from the list, the scene and its cell.
						if (array[num3, num4].trap.PLEASEDELETE)
						{
							FXObject fXObject = new FXObject();
							fXObject.CallWhiteGas();
							fXObject.SetSpeed(3f);
							fXObject.SetPosition(array[num3, num4].trap.GetPosition());
							GetActiveContainer().AddChild(fXObject);
							SpecialFX.runSpecialEffect(fXObject);
							fXObject.sortZ = array[num3, num4].trap.sortZ;
							traps.Remove(array[num3, num4].trap);
							array[num3, num4].trap.RemoveAllChildren();
							array[num3, num4].trap.RemoveFromContainer();
							array[num3, num4].trap = null;
						}
						if (array[num3, num4].trap != null && array[num3, num4].trap.active)
						{
							// An active trap attacks its cell through a temporary knife-armed
							// actor on team 9999 named after the trap. Hitting the actor at index
							// 0 shakes the screen.
							CRActor cRActor = new CRActor();
							cRActor.SetWeapon(CRMasterGenerator.GetItemByString("item_knife"));
							cRActor.team = 9999;
							cRActor.name = array[num3, num4].trap.name;
							if (ActorManager.HitEnemyAtPos(cRActor, num3, num4) == ActorManager.getActorAtIndex(0))
							{
								GameManager.ShakeIt(4);
							}
						}
					}
					// A fire with no container is added only once, to the scene and to
					// ActorManager.fires, and is placed half a tile above its cell's base.
					if (array[num3, num4].fire != null && array[num3, num4].fire.container == null)
					{
						GetActiveContainer().AddChild(array[num3, num4].fire);
						array[num3, num4].fire.sortZ = 6f;
						ActorManager.fires.Add(array[num3, num4].fire);
						array[num3, num4].fire.gamePosition[0] = num3;
						array[num3, num4].fire.gamePosition[1] = num4;
						array[num3, num4].fire.x = Mathf.Floor(num3 * tileWidth);
						array[num3, num4].fire.y = Mathf.Floor(num4 * tileHeight) + (float)(TileHeight() / 2);
					}
					tiles[i, j].isVisible = true;
					tiles[i, j].gamePosition[0] = num3;
					tiles[i, j].gamePosition[1] = num4;
					tiles[i, j].x = Mathf.Floor(num3 * tileWidth);
					tiles[i, j].y = Mathf.Floor(num4 * tileHeight);
					tiles[i, j].SetExtra(array[num3, num4].extraTile);
					// A value of 0 marks an empty cell: its sprite is made transparent and its
					// extra tile cleared, though it still receives the cell's light below.
					if (array[num3, num4].value > 0)
					{
						tiles[i, j].SetBaseAlpha(1f);
						tiles[i, j].UseNewTextureOrLoadOld("tileset_" + array[num3, num4].value);
						// Loot on a cell whose altValue is 0 becomes an item drop, and the cell's
						// loot is cleared so it drops only once.
						if (array[num3, num4].loot != null && array[num3, num4].altValue == 0)
						{
							array[num3, num4].loot.gamePosition = new int[2];
							array[num3, num4].loot.gamePosition[0] = num3;
							array[num3, num4].loot.gamePosition[1] = num4;
							ActorManager.AddItemDrop(array[num3, num4].loot);
							array[num3, num4].loot = null;
						}
						// A sparkle cell whose cooldown is exactly zero gets a new random wait of
						// 0.1 to 0.2 seconds.
						if (array[num3, num4].sparkle && array[num3, num4].cooldowns == 0f)
						{
							array[num3, num4].cooldowns = Random.Range(0.1f, 0.2f);
						}
						if (array[num3, num4].collide)
						{
							tiles[i, j].collidable = true;
						}
						else
						{
							tiles[i, j].collidable = false;
						}
						if (array[num3, num4].stairs)
						{
							tiles[i, j].stairs = true;
						}
						else
						{
							tiles[i, j].stairs = false;
						}
					}
					else
					{
						tiles[i, j].SetBaseAlpha(0f);
						tiles[i, j].ClearExtra();
					}
					int num6 = array[num3, num4].light;
					tiles[i, j].UpdateShadow(num6);
				}
				num4++;
			}
			num4 = num2;
			num3++;
		}
	}

	public static bool PointInCamera(int xx, int yy)
	{
		int num = tiles.GetLength(0);
		int num2 = tiles.GetLength(1);
		int num3 = tiles[num / 2, num2 / 2].gamePosition[0];
		int num4 = tiles[num / 2, num2 / 2].gamePosition[1];
		// The first test checks strict bounds around the middle sprite's cell, and the second
		// checks the grid's index range from the corner sprite. With 23 columns and the middle at
		// cell 40, the first accepts 30 to 50 and the second accepts 29 to 51.
		if (xx > num3 - num / 2 && xx < num3 + num / 2 && yy > num4 - num2 / 2 && yy < num4 + num2 / 2)
		{
			return true;
		}
		int num5 = xx - tiles[0, 0].gamePosition[0];
		int num6 = yy - tiles[0, 0].gamePosition[1];
		if (num5 >= 0 && num5 < num && num6 >= 0 && num6 < num2)
		{
			return true;
		}
		return false;
	}

	public static CRTile GetTileAtWorldPostion(int xx, int yy)
	{
		int num = xx - tiles[0, 0].gamePosition[0];
		int num2 = yy - tiles[0, 0].gamePosition[1];
		// The cell must lie inside the current window, as PointInCamera checks; otherwise the
		// array index is out of range.
		return tiles[num, num2];
	}

	public static Vector2 GetVectForTilePosition(int xx, int yy)
	{
		// Because of the absolute value, a negative cell maps to the same position as its positive
		// counterpart.
		float x = Mathf.Abs(xx * tileWidth);
		float y = Mathf.Abs(yy * tileHeight);
		return new Vector2(x, y);
	}

	public static void ClearTiles()
	{
		if (tiles == null)
		{
			return;
		}
		for (int i = 0; i < tiles.GetLength(0); i++)
		{
			for (int j = 0; j < tiles.GetLength(1); j++)
			{
				// Each sprite's shadow is cleared and the sprite detached before the grid is
				// dropped. SetupTiles calls this before building a new grid.
				tiles[i, j].ClearShadow();
				tiles[i, j].RemoveAllChildren();
				tiles[i, j].RemoveFromContainer();
				tiles[i, j] = null;
			}
		}
		tiles = null;
	}

	public static void SetupTiles()
	{
		if (activeContainer == null)
		{
			activeContainer = new FContainer();
		}
		if (traps != null)
		{
			traps.Clear();
		}
		traps = new List<Trap>();
		ClearTiles();
		// The grid holds the whole tiles that fit across the screen plus three, so a 320 by 240
		// screen gives 23 by 18 sprites.
		int i = (int)Mathf.Floor(Futile.screen.width / (float)tileWidth);
		int j = (int)Mathf.Floor(Futile.screen.height / (float)tileHeight);
		i += 3;
		j += 3;
		tiles = new CRTile[i, j];
		for (int k = 0; k < i; k++)
		{
			for (int l = 0; l < j; l++)
			{
				tiles[k, l] = new CRTile();
				tiles[k, l].sortZ = 1f;
				tiles[k, l].DebugTiles();
				tiles[k, l].x = k * tileWidth;
				tiles[k, l].y = l * tileHeight;
				activeContainer.AddChild(tiles[k, l]);
			}
		}
	}

	public static FContainer GetActiveContainer()
	{
		if (activeContainer == null)
		{
			activeContainer = new FContainer();
			activeContainer.shouldSortByZ = true;
		}
		return activeContainer;
	}
}
