/*
 * Holds audio volumes, a screen-shake multiplier and an infinite-mode flag in static fields. It
 * converts them to and from a space-separated key=value string such as "f=0.5 m=0.5 s=1 i=0",
 * which it stores through SaveLoadHandler. Constructing an instance reloads every field from
 * storage.
 */
using System;

public class SettingsManager
{
	private static float fxvolume = 0.5f;

	private static float musicvolume = 0.5f;

	private static float shakeMod = 1f;

	private static bool infinite = false;

	private static SettingsManager instance;

	public SettingsManager()
	{
		LoadSettings();
	}

	public static float GetFxVolume()
	{
		return fxvolume;
	}

	public static void SetFXVolume(float f)
	{
		fxvolume = f;
	}

	public static float GetMusicVolume()
	{
		return musicvolume;
	}

	public static void SetMusicVolume(float f)
	{
		musicvolume = f;
	}

	public static float GetShakeModifier()
	{
		return shakeMod;
	}

	public static void SetShakeModifier(float f)
	{
		shakeMod = f;
	}

	public static bool InfiniteModeEnabled()
	{
		return infinite;
	}

	public static void SetInfiniteMode(bool inf)
	{
		infinite = inf;
	}

	public static void SaveSettings()
	{
		float num = fxvolume;
		float num2 = musicvolume;
		float num3 = shakeMod;
		bool flag = infinite;
		string str = "f=" + num + " m=" + num2 + " s=" + num3;
		if (flag)
		{
			str += " i=1";
		}
		else
		{
			str += " i=0";
		}
		SaveLoadHandler.SaveSettings(str);
	}

	public static void LoadSettings()
	{
		float num = 0.5f;
		float num2 = 0.5f;
		// When no saved value exists, shake falls back to 0.5 here, not to the field's initial
		// value of 1.
		float num3 = 0.5f;
		bool flag = false;
		string settings = SaveLoadHandler.GetSettings();
		if (settings == null)
		{
			settings = "";
		}
		string[] array = settings.Split(' ');
		// A string with no space, including the empty one used when the key is missing, skips
		// parsing, so every setting takes the defaults above.
		if (array.Length > 1)
		{
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].Split('=');
				if (array2[0] == "f")
				{
					num = float.Parse(array2[1]);
				}
				else if (array2[0] == "m")
				{
					num2 = float.Parse(array2[1]);
				}
				else if (array2[0] == "s")
				{
					num3 = float.Parse(array2[1]);
				}
				else if (array2[0] == "i" && array2[1] == "1")
				{
					flag = true;
				}
			}
		}
		// All four fields are replaced together after parsing, so a key absent from the string
		// resets that setting to its default.
		shakeMod = num3;
		fxvolume = num;
		musicvolume = num2;
		infinite = flag;
	}
}
