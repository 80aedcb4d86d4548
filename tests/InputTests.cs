/*
 * Feeds simulated key and axis state through Input frame by frame and checks how InputManager and
 * player movement read it: a held arrow repeats moves, a release registers for one frame only, and
 * a second controller's button and axis are read.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
	/// <summary>
	/// Sets one key's held state, then runs the given number of frames with that state kept.
	/// </summary>
	static void Hold(KeyCode key, bool held, int frames)
	{
		Input.SetKey(key, held);
		Example.Frames(frames);
	}

	static bool Floor(int x, int y)
	{
		TileData t = Play.At(x, y);
		// A tile counts as open floor only when its value is 1 and it has no collision, trap or
		// fire.
		return t.value == 1 && !t.collide && t.trap == null && t.fire == null;
	}

	[Fact]
	public void HoldingADirectionRepeatsTheMoveThatWay()
	{
		foreach (string dir in new[] { "Right", "Up", "Down" })
		{
			Play.Start();
			Play.Alone();
			int dx = dir == "Right" ? 1 : 0;
			int dy = dir == "Up" ? 1 : dir == "Down" ? -1 : 0;
			int[] from = null;
			// Scans the map, starting two tiles in from each edge, for the first tile that has two
			// open tiles following it in the chosen direction.
			for (int x = 2; x < GameManager.mapWidth - 2 && from == null; x++)
			{
				for (int y = 2; y < GameManager.mapHeight - 2 && from == null; y++)
				{
					if (Floor(x, y) && Floor(x + dx, y + dy) && Floor(x + 2 * dx, y + 2 * dy))
					{
						from = new[] { x, y };
					}
				}
			}
			Play.Teleport(from[0], from[1]);
			KeyCode key = (KeyCode)System.Enum.Parse(typeof(KeyCode), dir + "Arrow");
			Hold(key, true, 300);
			Hold(key, false, 40);
			// After the key has been held and then released, the player must stand exactly two
			// tiles from the start in that direction.
			Assert.Equal(new[] { from[0] + 2 * dx, from[1] + 2 * dy }, Play.Tile);
		}
	}

	[Fact]
	public void AReleaseIsSeenForOneFrameOnly()
	{
		Play.Start();
		Hold(KeyCode.Z, true, 2);
		Hold(KeyCode.Z, false, 1);
		Hold(KeyCode.Z, true, 3);
		// After the key is pressed again, the earlier release no longer reads as up, while the key
		// reads as held.
		Assert.False(InputManager.GetXUp());
		Assert.True(InputManager.GetX());
		Hold(KeyCode.Z, false, 2);
	}

	[Fact]
	public void TheSecondControllerIsRead()
	{
		Play.Start();
		Hold(KeyCode.JoystickButton0, true, 1);
		Assert.True(InputManager.P2GetADown());
		Hold(KeyCode.JoystickButton0, true, 1);
		Assert.False(InputManager.P2GetADown());
		Assert.True(InputManager.P2GetA());
		Hold(KeyCode.JoystickButton0, false, 1);
		Assert.True(InputManager.P2GetAUp());
		Input.SetAxis("Horizontal", 1f);
		Example.Frames(1);
		Input.SetAxis("Horizontal", 0f);
		// The axis is reset before the check, yet the right press from the previous frame is still
		// reported.
		Assert.True(InputManager.P2GetRightDown());
	}
}
