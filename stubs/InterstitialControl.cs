// Stand-in for the game's ad services (InterstitialControl): no ad network is reached, each call
// only says on the console which ad would show.
using System;

public static class InterstitialControl {

	public static void ShowAdmobBanner () => Console.WriteLine ("ad: banner");

	public static void ShowRandomInterstitial () => Console.WriteLine ("ad: interstitial");

	public static void ShowUnityAdsVideo () => Console.WriteLine ("ad: video");
}
