// Stand-in for the AdMob ad service: it keeps whether the banner is shown and the interstitial
// loaded, and prints what it does. No ad is shown here.
using System;

public static class AdmobMIRETRA
{
	public static bool bannerShown;

	public static void _showBanner ()
	{
		bannerShown = true;
		Console.WriteLine ("admob banner shown");
	}

	public static void _hideBanner ()
	{
		bannerShown = false;
		Console.WriteLine ("admob banner hidden");
	}
}

public static class AdmobMIRETRA_Interstitial
{
	public static bool loaded;

	public static void _loadInterstitialAd ()
	{
		loaded = true;
		Console.WriteLine ("admob interstitial loaded");
	}

	public static void _showInterstitial ()
	{
		Console.WriteLine (loaded ? "admob interstitial shown" : "admob interstitial not loaded");
		loaded = false;
	}
}
