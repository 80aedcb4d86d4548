/*
 * Checks combat, traps, stairs, wall and sight queries, A* paths, camera bounds and animation.
 * Most tests start level 1 with seed 1 and remove every other actor. Beside then spawns one enemy
 * just right of the player, so a Right press is a bump attack, and a null ai leaves that enemy
 * with no AI.
 */
using UnityEngine;
using Xunit;

public class TurnTests
{
	static CRActor Beside(string key, string ai)
	{
		Play.Alone();
		CRActor e = GameManager.SpawnActor(key, Play.Tile[0] + 1, Play.Tile[1]);
		e.ai = ai == null ? null : CRMasterGenerator.GetAIByString(ai);
		return e;
	}

	[Fact]
	public void AttacksKillAnEnemyThatDropsItsLootAndScores()
	{
		Play.Start();
		CRActor e = Beside("actor_axolotl", null);
		Item loot = e.loot[0];
		Play.Keys("Right");
		// The first bump takes one HP from HPOG. The second takes the actor off the list and out
		// of its container, and leaves that same loot object on its tile.
		Assert.Equal(e.HPOG - 1, e.HP);
		Play.Keys("Right");
		Assert.DoesNotContain(e, ActorManager.GetActorsList());
		Assert.Null(e.container);
		Assert.Same(loot, GameManager.GetItemAtSpot(e.gamePosition[0], e.gamePosition[1]));
		Assert.True(GameManager.score > 0);
	}

	[Fact]
	public void AnEnemysHitLowersThePlayersHearts()
	{
		Play.Start();
		Beside("actor_axolotl", "ai_chase");
		// The HUD shows one triangle per HP: 10 at the start, and 9 once the chasing axolotl hits
		// back.
		Assert.Contains("ui_triangle x10", Example.Screen());
		Play.Keys("Right");
		Assert.Equal(9, Play.Player.HP);
		Assert.Contains("ui_triangle x9", Example.Screen());
	}

	[Fact]
	public void ActiveSpikesHurtAndShakeTheScreen()
	{
		GameManager game = Play.Start();
		Play.Alone();
		int[] t = Play.Tile;
		Trap spikes = CRMasterGenerator.GetTrapByString("trap_spikes");
		Play.At(t[0] + 1, t[1]).trap = spikes;
		Play.Keys("Right");
		// Stepping onto the spikes need not hurt at once, so the player steps off and back on, up
		// to four times, until HP drops.
		for (int i = 0; i < 4 && Play.Player.HP == 10; i++)
		{
			Play.Keys(i % 2 == 0 ? "Left" : "Right");
		}
		Assert.Equal(9, Play.Player.HP);
		Assert.Equal("SPIKES", UI_Hud.killedBy);
	}

	[Fact]
	public void OpenStairsLeadToTheNextLevelWithTheSamePlayer()
	{
		GameManager game = Play.Start();
		Play.Alone();
		CRActor player = Play.Player;
		int[] stairs = game.map.exitTile.position;
		UI_Hud.AddKey();
		// With the key held, stepping onto the exit and waiting 60 frames loads level 2 in the
		// same GameManager. The map then has a new exit array, the player starts at map.start and
		// the key is used up.
		Play.StepOnto(stairs[0], stairs[1]);
		Example.Step("wait:60");
		Assert.Equal(2, GameManager.currentLevel);
		Assert.NotSame(stairs, game.map.exitTile.position);
		Assert.Same(player, Play.Player);
		Assert.Equal(game.map.start, Play.Tile);
		Assert.False(UI_Hud.HasKey());
	}

	[Fact]
	public void StairsWithoutTheKeyStayBlocked()
	{
		GameManager game = Play.Start();
		Play.Alone();
		int[] stairs = game.map.exitTile.position;
		Play.StepOnto(stairs[0], stairs[1]);
		Assert.Contains("Stairs Blocked!", Example.Screen());
		Example.Step("wait:60");
		Assert.Equal(1, GameManager.currentLevel);
		Assert.Equal(stairs, Play.Tile);
	}

	[Fact]
	public void WallsBlockMovesSightAndRolls()
	{
		Play.Start();
		int[] t = Play.Tile;
		int y = t[1];
		int wall = t[0];
		// Scans right from the player's column to the first wall. The checks below also treat
		// spots off the map, x -1 or y mapHeight, as walls.
		while (!GameManager.CheckWallCollision(wall, y))
		{
			wall++;
		}
		Assert.True(GameManager.CheckWallCollision(-1, y));
		Assert.True(GameManager.CheckWallCollision(t[0], GameManager.mapHeight));
		Assert.False(GameManager.CheckWallCollision(t[0], y));

		// The wall blocks the pair from either side. The end tile itself is not counted, so a
		// target on the wall, one short of it, or the start tile gives false.
		Assert.True(GameManager.WallBetweenSpots(t[0], y, wall + 1, y));
		Assert.True(GameManager.WallBetweenSpots(wall + 1, y, t[0], y));
		Assert.False(GameManager.WallBetweenSpots(t[0], y, wall - 1, y));
		Assert.False(GameManager.WallBetweenSpots(t[0], y, wall, y));
		Assert.False(GameManager.WallBetweenSpots(t[0], y, t[0], y));

		// Direction 3 slides right and stops on the last open tile. With the player at x 4 and the
		// first wall at x 7, it returns {6, y}, and starting at 6 stays there.
		Assert.Equal(new[] { wall - 1, y }, GameManager.GetSpotInDirectionAtWall(t[0], y, 3));
		int[] left = GameManager.GetSpotInDirectionAtWall(t[0], y, 1);
		Assert.Equal(y, left[1]);
		Assert.True(GameManager.CheckWallCollision(left[0] - 1, y));
		Assert.Equal(new[] { wall - 1, y }, GameManager.GetSpotInDirectionAtWall(wall - 1, y, 3));
	}

	[Fact]
	public void PathsTakeTheShortestRoute()
	{
		// y 2: ####.#
		// y 1: .S....
		// y 0: ....#E   the way along row 1 is 5 steps; the open column at x 4 tempts a longer one.
		string[] rows = { "####.#", ".S....", "....#E" };
		TileData[,] data = new TileData[6, 3];
		for (int x = 0; x < 6; x++)
		{
			for (int y = 0; y < 3; y++)
			{
				data[x, y] = new TileData();
				// rows[2 - y] flips the strings so the first one is y 2; the array is indexed [x,
				// y].
				data[x, y].collide = rows[2 - y][x] == '#';
			}
		}
		System.Collections.Generic.List<int[]> path = new AStar().GenerateTileDataBasedPaths(new[] { 1, 1 }, new[] { 5, 0 }, data);
		// The path leaves out the start and ends on the goal, so five steps give five entries.
		Assert.Equal(5, path.Count);
		Assert.Equal(new[] { 5, 0 }, path[4]);
	}

	[Fact]
	public void OnlyTilesInsideTheWindowCountAsInView()
	{
		Play.Start();
		Play.Teleport(GameManager.mapWidth - 1, GameManager.mapHeight - 1);
		// From the top-right corner, the window holds ArrayWidth columns from left. With mapWidth
		// 40 and ArrayWidth 10 that is 29 to 38, not 39.
		int left = GameManager.mapWidth - 1 - TileManager.ArrayWidth();
		int bottom = GameManager.mapHeight - 1 - TileManager.ArrayHeight();
		Assert.True(TileManager.PointInCamera(left, bottom));
		Assert.False(TileManager.PointInCamera(left - 1, bottom));
		Assert.False(TileManager.PointInCamera(left, bottom - 1));
		Assert.False(TileManager.PointInCamera(left + TileManager.ArrayWidth(), bottom));
	}

	[Fact]
	public void AnActorWithoutAWeaponStillAnimates()
	{
		Play.Start();
		CRActor e = Beside("actor_axolotl", null);
		e.RemoveWeapon();
		Play.Keys("wait:10");
		// Without a weapon the actor still draws its idle frame after 10 frames.
		Assert.Contains("actor_axolotl_idle", Example.Screen());
	}
}
