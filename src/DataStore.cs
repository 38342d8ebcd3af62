/*
 * A thin static layer over Unity's PlayerPrefs. Each call passes straight through; the
 * one-argument getters return 0 or an empty string for a missing key, and Clear deletes every
 * stored key.
 */
using UnityEngine;

/// <summary>
/// The game's saved data, kept in PlayerPrefs.
/// </summary>
public class DataStore
{
	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void Clear()
	{
		PlayerPrefs.DeleteAll();
	}
}
