// Stand-ins for the ad, analytics, sign-in and social SDKs (AdMob, Amazon Ads, Google Analytics,
// Google Play Games, the rate-me prompt, Facebook). None is rebuilt: each prints what was asked.
// No ad network is reachable, so no ad is ever shown, and the player is never signed in.
using System;

/// <summary>
/// Each Instance() returns one object made when its class loads. Every method only writes a console
/// line. IsUserLoggedIn is fixed at false instead of reporting sign-in, and nothing here sets
/// AmazonAdListener.AdReady, so it stays false.
/// </summary>
public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void Init(string androidBannerId, string iosBannerId, string androidInterstitialId, string iosInterstitialId, string wp8BannerId, string wp8InterstitialId, bool testMode)
	{
		Console.WriteLine("[Ads] AdMob init");
	}

	public void LoadInterstitialAd(bool showWhenLoaded)
	{
		Console.WriteLine("[Ads] AdMob interstitial load asked");
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine("[Ads] AdMob interstitial asked: no ad network, none shown");
	}
}

public static class AmazonAds
{
	public static void loadInterstitialAd(int timeout)
	{
		Console.WriteLine("[Ads] Amazon interstitial load asked");
	}

	public static void showInterstitialAd()
	{
		Console.WriteLine("[Ads] Amazon interstitial asked: no ad network, none shown");
	}
}

public static class AmazonAdListener
{
	public static bool AdReady;
}

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Console.WriteLine("[Analytics] screen " + title);
	}
}

public class GoogleGPGS
{
	static GoogleGPGS instance = new GoogleGPGS();

	public static GoogleGPGS Instance()
	{
		return instance;
	}

	public void Login()
	{
		Console.WriteLine("[Google Play] login asked: stays signed out");
	}

	public bool IsUserLoggedIn()
	{
		return false;
	}

	public void ShowAllLeaderboards()
	{
		Console.WriteLine("[Google Play] leaderboards asked");
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		Console.WriteLine("[Google Play] score " + score + " to leaderboard " + leaderboardId);
	}

	public void UnlockAchievement(string achievementId)
	{
		Console.WriteLine("[Google Play] achievement " + achievementId + " unlocked");
	}
}

public static class RateMe
{
	public static void askToRate(string appId, string title, string message, string rateButton, string laterButton, string neverButton)
	{
		Console.WriteLine("[Rate me] " + title + " " + message + " [" + rateButton + "] [" + laterButton + "] [" + neverButton + "]");
	}
}

public class FacebookSNS
{
	static FacebookSNS instance = new FacebookSNS();

	public static FacebookSNS Instance()
	{
		return instance;
	}

	public void PostScreenShot()
	{
		Console.WriteLine("[Facebook] screenshot post asked");
	}
}
