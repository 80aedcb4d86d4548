// The example start: it does the Unity host's part and no more. It registers the game's two scenes,
// loads the first, runs the frames, feeds the scripted input and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Example
{
	/// <summary>Frames left to settle after each key, click or swipe: a turn takes about 20.</summary>
	public const int SettleFrames = 40;

	public static TextWriter output = Console.Out;

	/// <summary>A new launch of the program: what a fresh process would hold, then scene 0.</summary>
	public static void Launch(int seed, string platform, string prefs)
	{
		Host.Reset();
		UnityEngine.Input.Clear();
		InControl.TouchManager.SetTouch(null);
		Advertisement.Reset();
		CRSceneManager.playedINtro = false;
		CRSceneManager.shouldPlayAd = false;
		GameManager.tutorial = 0;
		UI_Hud.TOUCHSCREEN = false;
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.SetFolder(prefs);
		GameManager.currentLevel = GameManager.SavedLevel();
		Application.platform = platform == null ? RuntimePlatform.LinuxPlayer : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		Host.RegisterScene("futile", typeof(Futile), typeof(CRSceneManager), typeof(InputManager), typeof(CharacterController), typeof(SaveLoadHandler));
		Host.RegisterScene("adscene", typeof(AdManager));
		Host.LoadScene(0);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Host.quitRequested; i++)
		{
			Host.Frame();
		}
	}

	/// <summary>One scripted step: a key name, wait:N, click:X,Y, swipe:DIR or screen.</summary>
	public static void Step(string step)
	{
		string[] p = step.Split(':');
		switch (p[0].ToLowerInvariant())
		{
			case "wait":
				Frames(int.Parse(p[1]));
				break;
			case "screen":
				output.Write(Screen());
				break;
			case "click":
				string[] xy = p[1].Split(',');
				UnityEngine.Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0f);
				UnityEngine.Input.SetMouseButton(0, true);
				Frames(1);
				UnityEngine.Input.SetMouseButton(0, false);
				Frames(SettleFrames);
				break;
			case "swipe":
				Vector2 from = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
				Vector2 to = from + 40f * Direction(p[1]);
				Touch(from);
				Touch(to);
				Touch(to);
				InControl.TouchManager.SetTouch(null);
				Frames(SettleFrames);
				break;
			default:
				string name = step == "Left" || step == "Right" || step == "Up" || step == "Down" ? step + "Arrow" : step;
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
				UnityEngine.Input.SetKey(key, true);
				Frames(1);
				UnityEngine.Input.SetKey(key, false);
				Frames(SettleFrames);
				break;
		}
	}

	static void Touch(Vector2 at)
	{
		UnityEngine.Input.mousePosition = at;
		InControl.TouchManager.SetTouch(at);
		Frames(1);
	}

	static Vector2 Direction(string dir)
	{
		switch (dir.ToLowerInvariant())
		{
			case "left": return new Vector2(-1f, 0f);
			case "right": return new Vector2(1f, 0f);
			case "up": return new Vector2(0f, 1f);
			case "down": return new Vector2(0f, -1f);
		}
		throw new ArgumentException("swipe:left, swipe:right, swipe:up or swipe:down");
	}

	/// <summary>What is on the screen now, as the renderer stand-in lists it.</summary>
	public static string Screen()
	{
		string s = "=== screen, scene " + Host.loadedLevel + ", frame " + Host.frameCount + " ===\n";
		if (Host.Find<Futile>() != null)
		{
			s += FRenderer.PrintScreen();
		}
		foreach (string line in Advertisement.ScreenLines())
		{
			s += line + "\n";
		}
		return s;
	}

	public static int Main(string[] args)
	{
		int seed = 1;
		string platform = null;
		string prefs = null;
		List<string> steps = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--platform") platform = args[++i];
			else if (args[i] == "--prefs") prefs = args[++i];
			else steps.Add(args[i]);
		}
		Launch(seed, platform, prefs);
		foreach (string step in steps)
		{
			if (Host.quitRequested) break;
			Step(step);
		}
		if (Host.quitRequested)
		{
			output.WriteLine("(the game quit)");
		}
		Host.Send("OnApplicationQuit");
		output.Write(Screen());
		return 0;
	}
}
