using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game the way the example does, and reads its state.</summary>
static class Play
{
	public static string prefs;

	/// <summary>A new launch, past the intro (Return), into level 1.</summary>
	public static GameManager Start(int seed = 1, string platform = null, string prefsDir = null, bool fresh = true)
	{
		prefs = prefsDir ?? Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
		Example.output = TextWriter.Null;
		Example.Launch(seed, platform, prefs);
		Example.Step("wait:2");
		Example.Step("Return");
		return Game;
	}

	public static GameManager Game { get { return CRSceneManager.currentScene as GameManager; } }

	public static CRActor Player { get { return ActorManager.getActorAtIndex(0); } }

	public static int[] Tile { get { return new[] { Player.gamePosition[0], Player.gamePosition[1] }; } }

	public static TileData At(int x, int y) { return GameManager.GetTileData()[x, y]; }

	public static void Keys(params string[] steps) { foreach (string s in steps) Example.Step(s); }

	/// <summary>Puts the player on a tile at rest, as a finished move would.</summary>
	public static void Teleport(int x, int y)
	{
		Player.desiredGamePosition = new[] { x, y };
		ActorManager.ActorPositionSnap(Player);
		Player.goalPosition = Player.GetPosition();
		TileManager.UpdateTiles(Game.map, x, y);
	}

	/// <summary>Steps the player onto the tile from its left neighbour.</summary>
	public static void StepOnto(int x, int y)
	{
		Teleport(x - 1, y);
		Keys("Right");
	}

	/// <summary>A chasing axolotl beside a player with 1 HP, a bump, and the death plays out.</summary>
	public static void Die()
	{
		Alone();
		Player.HP = 1;
		CRActor e = GameManager.SpawnActor("actor_axolotl", Tile[0] + 1, Tile[1]);
		e.ai = CRMasterGenerator.GetAIByString("ai_chase");
		Keys("Right", "wait:300");
	}

	/// <summary>Removes every actor but the player, so a test's turn is the player's alone.</summary>
	public static void Alone()
	{
		ActorManager.DeleteAllButPlayerActor();
	}
}
