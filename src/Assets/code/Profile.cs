/*
 * Stores settings and per-player progress in PlayerPrefs for up to ten profile slots. Global keys
 * use the enum name, such as "VolumeMusic". Per-profile keys add the slot number and '#' in front,
 * so slot 2's open levels live under "2#LevelOpen". Getters first run Deffault, which writes a
 * default only when the key is absent, so the first read both creates and returns the value. Level
 * lists are kept as strings: one '0' or '1' character per level for flags, and 's'-separated
 * numbers such as "s0s120s0s" for scores.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Profile
{
	public enum Keys
	{
		FullScreen,
		ResolutionWidth,
		ResolutionHeight,
		VolumeMusic,
		VolumeSound,
		ActiveProfile,
		PlayerName,
		LevelOpen,
		LevelEnd,
		LevelFastEnd,
		LevelScores,
		PlayerScores,
		FirstShowHistory,
		FirstShowHistorySelectLevel,
		FirstShowOverFastHistory,
		EndGame,
		GameModeFirstOpenPanel,
		GameModeMulticlick,
		GameModeNoTime
	}
	
	/// <summary>
	/// Slots run from 0 to 9; the ActiveProfile setter ignores any other value.
	/// </summary>
	private const int MAX_PROFILE = 10;
	public const int MAX_LEVEL = 40;
	public const string CHEATCODE = "cheatcode";

	/// <summary>
	/// Only keys with a branch here get a default; for the rest, the PlayerPrefs getters return 0,
	/// 0f or an empty string.
	/// </summary>
	private static void Deffault(Profile.Keys k, bool activePlayer)
	{	
		string key = Profile.GetKeyActive(k, activePlayer);
		if (!PlayerPrefs.HasKey(key))
		{
			if (k == Profile.Keys.FullScreen)
			{
				Profile.SetBool(k, true, false);
			}
			if (k == Profile.Keys.ResolutionWidth)
			{
				Profile.SetInt(k, Screen.currentResolution.width, false);
			}
			if (k == Profile.Keys.ResolutionHeight)
			{
				Profile.SetInt(k, Screen.currentResolution.height, false);
			}
			if (k == Profile.Keys.VolumeMusic)
			{
				Profile.SetFloat(k, 1f, false);
			}
			if (k == Profile.Keys.VolumeSound)
			{
				Profile.SetFloat(k, 1f, false);
			}
			// Creates slot 0 on the very first read of ActiveProfile. CreatePlayer sets
			// ActiveProfile through SetInt, which skips Deffault. When Name then reads
			// ActiveProfile, the key already exists, so the call does not recurse.
			if (k == Profile.Keys.ActiveProfile)
			{
				string playerName = "Player";
				if (Localization._this != null)
				{
					playerName = Localization._this._playerName;
				}
				Profile.CreatePlayer(playerName, 0);
			}
			if (k == Profile.Keys.GameModeFirstOpenPanel)
			{
				Profile.SetBool(k, false, true);
			}
			if (k == Profile.Keys.GameModeMulticlick)
			{
				Profile.SetBool(k, true, true);
			}
			if (k == Profile.Keys.GameModeNoTime)
			{
				Profile.SetBool(k, false, true);
			}
			if (k == Profile.Keys.FirstShowHistory)
			{
				Profile.SetBool(k, false, true);
			}
			if (k == Profile.Keys.FirstShowHistorySelectLevel)
			{
				Profile.SetBool(k, false, true);
			}
			if (k == Profile.Keys.LevelOpen)
			{
				// Only the first level starts open; a profile named with the cheat name gets the
				// other 39 opened as well.
				Profile.SetLineBool(k, 0, true, Profile.MAX_LEVEL, true);
				if (Profile.IsCheatcode())
				{
					Profile.Cheatcode();
				}
			}
			if (k == Profile.Keys.LevelEnd)
			{
				Profile.SetLineBool(k, 0, false, Profile.MAX_LEVEL, true);
			}
			if (k == Profile.Keys.LevelFastEnd)
			{
				Profile.SetLineBool(k, 0, false, Profile.MAX_LEVEL, true);
			}
			if (k == Profile.Keys.LevelScores)
			{
				Profile.SetLineInt(k, 0, 0, Profile.MAX_LEVEL, true);
			}
			if (k == Profile.Keys.PlayerScores)
			{
				Profile.SetInt(Profile.Keys.PlayerScores, 0, true);
			}
			if (k == Profile.Keys.FirstShowOverFastHistory)
			{
				Profile.SetBool(k, false, true);
			}
		}
	}

	/// <summary>
	/// Booleans are stored as ints 1 and 0; GetBool treats any stored value other than 1 as false.
	/// </summary>
	public static void SetBool(Profile.Keys k, bool flag, bool activePlayer)
	{
		if (flag)
		{
			PlayerPrefs.SetInt(Profile.GetKeyActive(k, activePlayer), 1);
		}
		else
		{
			PlayerPrefs.SetInt(Profile.GetKeyActive(k, activePlayer), 0);
		}
	}

	public static bool GetBool(Profile.Keys k, bool activePlayer)
	{
		Profile.Deffault(k, activePlayer);
		int value = PlayerPrefs.GetInt(Profile.GetKeyActive(k, activePlayer));
		if (value == 1)
		{
			return true;
		}
		return false;
	}

	public static void SetInt(Profile.Keys k, int i, bool activePlayer)
	{
		PlayerPrefs.SetInt(Profile.GetKeyActive(k, activePlayer), i);
	}

	public static int GetInt(Profile.Keys k, bool activePlayer)
	{
		Profile.Deffault(k, activePlayer);
		return PlayerPrefs.GetInt(Profile.GetKeyActive(k, activePlayer));
	}

	/// <summary>
	/// Reads another slot's value by number without applying defaults; a missing key gives 0.
	/// </summary>
	public static int GetInt(Profile.Keys k, int id)
	{
		string key = Profile.GetKeyActive(k, id);
		if (!PlayerPrefs.HasKey(key))
		{
			return 0;
		}
		return PlayerPrefs.GetInt(key);
	}

	public static void SetFloat(Profile.Keys k, float f, bool activePlayer)
	{
		PlayerPrefs.SetFloat(Profile.GetKeyActive(k, activePlayer), f);
	}

	public static float GetFloat(Profile.Keys k, bool activePlayer)
	{
		Profile.Deffault(k, activePlayer);
		return PlayerPrefs.GetFloat(Profile.GetKeyActive(k, activePlayer));
	}

	private static string GetKeyName(Profile.Keys k, int nomber)
	{
		return nomber.ToString() + "#" + k.ToString();
	}

	/// <summary>
	/// With activePlayer the key gets the current slot as prefix. That slot is read through
	/// ActiveProfile, which creates slot 0 on first use.
	/// </summary>
	private static string GetKeyActive(Profile.Keys k, bool activePlayer)
	{
		string key = k.ToString();
		if (activePlayer)
		{
			key = Profile.ActiveProfile.ToString() + "#" + k.ToString();
		}
		return key;
	}

	/// <summary>
	/// Produces the same format as GetKeyName.
	/// </summary>
	private static string GetKeyActive(Profile.Keys k, int id)
	{
		return id.ToString() + "#" + k.ToString();
	}

	public static int ActiveProfile
	{
		get
		{
			return Profile.GetInt(Profile.Keys.ActiveProfile, false);
		}
		set
		{
			if (value >= 0 && value < Profile.MAX_PROFILE)
			{
				Profile.SetInt(Profile.Keys.ActiveProfile, value, false);
			}
		}
	}

	public static string[] GetNames()
	{
		Profile.Deffault(Profile.Keys.ActiveProfile, false);
		string[] names = new string[Profile.MAX_PROFILE];
		// Always returns ten entries; free slots are empty strings.
		for (int i = 0; i < names.Length; i++)
		{
			if (!PlayerPrefs.HasKey(Profile.GetKeyName(Profile.Keys.PlayerName, i)))
			{
				names[i] = string.Empty;
			}
			else
			{
				names[i] = PlayerPrefs.GetString(Profile.GetKeyName(Profile.Keys.PlayerName, i));
			}
		}
		return names;
	}

	public static string GetName(int nomberProfile)
	{
		return PlayerPrefs.GetString(Profile.GetKeyName(Profile.Keys.PlayerName, nomberProfile));
	}

	public static bool NameCorrect(string name)
	{
		return name != string.Empty && name.Length > 0;
	}

	public static string Name
	{
		get
		{
			// A slot with no name gives an empty string.
			return PlayerPrefs.GetString(Profile.GetKeyName(Profile.Keys.PlayerName, Profile.ActiveProfile));
		}
		set
		{
			PlayerPrefs.SetString(Profile.GetKeyName(Profile.Keys.PlayerName, Profile.ActiveProfile), value);
		}
	}

	public static void NameRename(int nomberProfile, string newName)
	{
		if (Profile.PlayerIs(nomberProfile))
		{
			PlayerPrefs.SetString(Profile.GetKeyName(Profile.Keys.PlayerName, nomberProfile), newName);
		}
	}

	public static bool PlayerIs(int nomber)
	{
		return PlayerPrefs.HasKey(Profile.GetKeyName(Profile.Keys.PlayerName, nomber));
	}

	public static void CreatePlayer(string name, int nomberProfile)
	{
		// The slot must be switched first because Name writes under the active slot. A number
		// outside 0 to 9 is ignored, so the name then goes to the current slot.
		Profile.ActiveProfile = nomberProfile;
		Profile.Name = name;
	}

	public static void SetLineBool(Profile.Keys k, int numId, bool flag, int lengthLine, bool activePlayer)
	{
		string keyActive = Profile.GetKeyActive(k, activePlayer);
		// A missing line is created as lengthLine zeros before editing; an existing line keeps its
		// own length.
		Profile.DeffaultLineBool(k, lengthLine, activePlayer);
		string line = PlayerPrefs.GetString(keyActive);
		string newLine = string.Empty;
		// Rebuilds the string with only index numId replaced; an index outside the line changes
		// nothing.
		for (int i = 0; i < line.Length; i++)
		{
			if (numId != i)
			{
				newLine += line[i];
			}
			else if (flag)
			{
				newLine += "1";
			}
			else
			{
				newLine += "0";
			}
		}
		PlayerPrefs.SetString(keyActive, newLine);
	}

	public static bool[] GetLineBool(Profile.Keys k, bool activePlayer)
	{
		string keyActive = Profile.GetKeyActive(k, activePlayer);
		// Uses Deffault, not DeffaultLineBool, so only keys with a line default there get one. Any
		// other missing key yields an empty array.
		Profile.Deffault(k, activePlayer);
		string line = PlayerPrefs.GetString(keyActive);
		bool[] values = new bool[line.Length];
		for (int i = 0; i < values.Length; i++)
		{
			// Only the character '1' reads as true.
			if (line[i].ToString() == "1")
			{
				values[i] = true;
			}
			else
			{
				values[i] = false;
			}
		}
		return values;
	}

	private static void DeffaultLineBool(Profile.Keys k, int lengthLine, bool activePlayer)
	{
		if (!PlayerPrefs.HasKey(Profile.GetKeyActive(k, activePlayer)))
		{
			string line = "0";
			for (int i = 1; i < lengthLine; i++)
			{
				line += "0";
			}
			PlayerPrefs.SetString(Profile.GetKeyActive(k, activePlayer), line);
		}
	}

	public static void SetLineInt(Profile.Keys k, int numId, int val, int lengthLine, bool activePlayer)
	{
		string keyActive = Profile.GetKeyActive(k, activePlayer);
		// Runs before GetLineInt because, for LevelScores, the Deffault inside GetLineInt calls
		// SetLineInt. With the key still missing, that would re-enter here without end.
		Profile.DeffaultLineInt(k, lengthLine, activePlayer);
		int[] lineInt = Profile.GetLineInt(k, activePlayer);
		string line = "s";
		// Example: "s0s0s0s" with numId 1 and val 25 becomes "s0s25s0s". The line keeps as many
		// numbers as were read.
		for (int i = 0; i < lineInt.Length; i++)
		{
			if (i != numId)
			{
				line += lineInt[i].ToString();
			}
			else
			{
				line += val;
			}
			line += "s";
		}
		PlayerPrefs.SetString(keyActive, line);
	}

	public static int[] GetLineInt(Profile.Keys k, bool activePlayer)
	{
		string keyActive = Profile.GetKeyActive(k, activePlayer);
		Profile.Deffault(k, activePlayer);
		string line = PlayerPrefs.GetString(keyActive);
		List<int> list = new List<int>();
		string number = string.Empty;
		// Each 's' except the last starts a number that runs up to the next 's', so "s0s25s"
		// yields 0 and 25. The loop bound stops before the final 's', and digits are passed over
		// because only an 's' starts a read.
		for (int i = 0; i < line.Length - 1; i++)
		{
			if (line.Substring(i, 1) == "s")
			{
				int offset = 1;
				number = string.Empty;
				while (line.Substring(i + offset, 1) != "s")
				{
					number += line.Substring(i + offset, 1);
					offset++;
				}
				// Text not in this format makes int.Parse or Substring throw.
				list.Add(int.Parse(number));
			}
		}
		return list.ToArray();
	}

	private static void DeffaultLineInt(Profile.Keys k, int lengthLine, bool activePlayer)
	{
		if (!PlayerPrefs.HasKey(Profile.GetKeyActive(k, activePlayer)))
		{
			// Starts with "s0s" and appends "0s" per further entry, so length 3 gives "s0s0s0s".
			string line = "s0s";
			for (int i = 1; i < lengthLine; i++)
			{
				line += "0s";
			}
			PlayerPrefs.SetString(Profile.GetKeyActive(k, activePlayer), line);
		}
	}

	/// <summary>
	/// Removes the slot's name and the per-profile keys listed below; global keys such as the
	/// volumes stay.
	/// </summary>
	public static void Delete(int nomberProfile)
	{
		if (Profile.PlayerIs(nomberProfile))
		{
			PlayerPrefs.DeleteKey(Profile.GetKeyName(Profile.Keys.PlayerName, nomberProfile));
			string key = Profile.GetKeyName(Profile.Keys.LevelOpen, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.LevelEnd, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.FirstShowHistory, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.FirstShowHistorySelectLevel, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.FirstShowOverFastHistory, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.EndGame, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.GameModeFirstOpenPanel, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.GameModeMulticlick, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.GameModeNoTime, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.LevelFastEnd, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.LevelScores, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = Profile.GetKeyName(Profile.Keys.PlayerScores, nomberProfile);
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
			// When the active slot is deleted, the first slot that still has a name becomes
			// active. If no slot has a name, ActiveProfile keeps pointing at the deleted slot.
			if (Profile.ActiveProfile == nomberProfile)
			{
				string[] names = Profile.GetNames();
				for (int i = 0; i < Profile.MAX_PROFILE; i++)
				{
					if (names[i] != string.Empty)
					{
						Profile.ActiveProfile = i;
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// Compares the active slot's name with the cheat name. LevelOpen's default calls this so that
	/// such a profile starts with every level open.
	/// </summary>
	public static bool IsCheatcode()
	{
		return Profile.Name == Profile.CHEATCODE;
	}


	private static void Cheatcode()
	{
		// Starts at 1 because level 0 is already open; each call rewrites the whole line.
		for (int i = 1; i < Profile.MAX_LEVEL; i++)
		{
			Profile.SetLineBool(Profile.Keys.LevelOpen, i, true, Profile.MAX_LEVEL, true);
		}
	}
}
