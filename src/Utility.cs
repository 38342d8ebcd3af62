using System;
using System.Text;
using UnityEngine;

public class Utility
{
	/// <summary>
	/// Lower-case hex MD5 of the text; the balances are stored beside their hash so an edited
	/// value no longer matches.
	/// </summary>
	public static string MD5(string text)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	public static bool HashMatch(string value, string hash)
	{
		return MD5(value) == hash;
	}

	/// <summary>
	/// One gold buys $100 of cash; a part of a hundred costs a whole gold.
	/// </summary>
	public static int CashCostToGoldCost(int cashCost)
	{
		return Mathf.CeilToInt(cashCost / 100f);
	}

	/// <summary>
	/// Members pay 80% of the price.
	/// </summary>
	public static int MemberDiscount(int cost)
	{
		if (GameState.IsMember)
			return Mathf.RoundToInt(cost * 0.8f);
		return cost;
	}

	public static string CleanString(string text)
	{
		return text.Trim();
	}

	public static float Round(float value)
	{
		return Round(value, 3);
	}

	public static float Round(float value, int places)
	{
		return (float)Math.Round(value, places);
	}

	public static GameObject[] AddToGameObjectArray(GameObject item, GameObject[] array)
	{
		GameObject[] result = new GameObject[array.Length + 1];
		array.CopyTo(result, 0);
		result[array.Length] = item;
		return result;
	}

	public static int[] AddToIntArray(int item, int[] array)
	{
		int[] result = new int[array.Length + 1];
		array.CopyTo(result, 0);
		result[array.Length] = item;
		return result;
	}

	public static MultiplayerRace[] AddToMultiplayerRaceArray(MultiplayerRace item, MultiplayerRace[] array)
	{
		MultiplayerRace[] result = new MultiplayerRace[array.Length + 1];
		array.CopyTo(result, 0);
		result[array.Length] = item;
		return result;
	}

	/// <summary>
	/// A race PIN of digits, so the keypad can type it.
	/// </summary>
	public static string RandomString(int length)
	{
		string text = string.Empty;
		for (int i = 0; i < length; i++)
			text += UnityEngine.Random.Range(0, 10).ToString();
		return text;
	}

	/// <summary>
	/// Strips a car down to its looks: every script but ApplyVehicleStyle goes, on the children
	/// too when asked.
	/// </summary>
	public static void RemoveAllComponents(GameObject gameObject, bool includeChildren)
	{
		MonoBehaviour[] scripts = includeChildren ? gameObject.GetComponentsInChildren<MonoBehaviour>(true) : gameObject.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
		{
			if (!(script is ApplyVehicleStyle))
				UnityEngine.Object.DestroyImmediate(script);
		}
	}

	public static void SetLayer(GameObject gameObject, int layer)
	{
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform)
			SetLayer(child.gameObject, layer);
	}

	public static void SubmitScore(string leaderboardID, long score)
	{
		GoogleGPGS.Instance().SubmitScore(leaderboardID, score);
	}

	public static void UnlockAchievement(string achievementID)
	{
		GoogleGPGS.Instance().UnlockAchievement(achievementID);
	}
}
