/*
 * Wraps PlayerPrefs with typed reads that log and return a default when a key is missing. It keeps
 * the save text in a static string that reaches PlayerPrefs only through WriteData. As a
 * component, it asks GameManager to save when the app pauses, loses focus or quits.
 */
using UnityEngine;

public class SaveLoadHandler : MonoBehaviour
{
	public static string path = "Assets/Resources/save.txt";

	public static string setingspath = "Assets/Resources/settings.txt";

	public static string currentData = "";

	/// <summary>
	/// Set on the first pause, so repeated pause callbacks save only once until the app resumes and
	/// clears it.
	/// </summary>
	private static bool tempPaused = false;

	public static void ClearSave()
	{
		currentData = "";
		WriteData();
	}

	public static float GetFloatFromPlayerPrefs(string title)
	{
		if (PlayerPrefs.HasKey(title))
		{
			return PlayerPrefs.GetFloat(title);
		}
		Debug.Log("No data for " + title);
		return 0f;
	}

	public static void SaveFloatToPlayerPrefs(string title, float amt)
	{
		PlayerPrefs.SetFloat(title, amt);
	}

	public static int GetIntFromPlayerPrefs(string title)
	{
		if (PlayerPrefs.HasKey(title))
		{
			return PlayerPrefs.GetInt(title);
		}
		Debug.Log("No data for " + title);
		return 0;
	}

	public static void SaveIntToPlayerPrefs(string title, int amt)
	{
		PlayerPrefs.SetInt(title, amt);
	}

	public static string GetStringFromPlayerPrefs(string title)
	{
		if (PlayerPrefs.HasKey(title))
		{
			return PlayerPrefs.GetString(title);
		}
		Debug.Log("No data for " + title);
		// A missing string gives null rather than an empty string, and ReadData stores that null
		// straight into currentData.
		return null;
	}

	public static void SaveStringToPlayerPrefs(string title, string str)
	{
		PlayerPrefs.SetString(title, str);
	}

	public static string GetSettings()
	{
		return GetStringFromPlayerPrefs("settings");
	}

	public static void SaveSettings(string str)
	{
		SaveStringToPlayerPrefs("settings", str);
	}

	private void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			if (!tempPaused)
			{
				GameManager.SavdedGame();
				tempPaused = true;
			}
		}
		else if (tempPaused)
		{
			tempPaused = false;
		}
	}

	private void OnApplicationQuit()
	{
		GameManager.SavdedGame();
	}

	private void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			GameManager.SavdedGame();
		}
	}

	public static bool HasSaveData()
	{
		string text = currentData;
		// A single space counts as no data, along with null and the empty string that ClearSave
		// writes.
		if (text != null && text != "" && text != " ")
		{
			return true;
		}
		return false;
	}

	public static void WriteData()
	{
		// Only this call hands currentData to PlayerPrefs, so changes to the static string alone
		// are not stored.
		SaveStringToPlayerPrefs("savedata", currentData);
	}

	public static void ReadData()
	{
		currentData = GetStringFromPlayerPrefs("savedata");
	}
}
