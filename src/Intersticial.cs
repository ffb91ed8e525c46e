/*
 * Shows the banner and an interstitial once per run, since the static flag outlives scene reloads.
 */
using UnityEngine;

public class Intersticial : MonoBehaviour {

	static bool first = false;

	public void Update ()
	{
		if (first == false) {
			first = true;
			InterstitialControl.ShowAdmobBanner ();
			InterstitialControl.ShowRandomInterstitial ();
		}
	}
}
