// Stands in for the PlayerPrefsX helper: a string array kept in PlayerPrefs under its key, as a JSON array.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetStringArray(string key, string[] value)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
	}

	public static string[] GetStringArray(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key)) : new string[0];
	}
}
