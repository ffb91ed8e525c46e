/*
 * Clicking the game-over panel plays a sound, alternates between an interstitial and a video ad,
 * starting with the video, and returns to Menu.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public AudioClip soundClip;
	static public bool whatads = false;

	public void OnMouseDown ()
	{
		GetComponent<AudioSource> ().PlayOneShot (soundClip);

		if (whatads == true)
			InterstitialControl.ShowRandomInterstitial ();
		else
			InterstitialControl.ShowUnityAdsVideo ();
		
		whatads = !whatads;

		Application.LoadLevel ("Menu");
	}
}
