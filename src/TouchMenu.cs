/*
 * Menu button: Start hides the three instruction panels, and each click plays a sound, then either
 * shows an ad and loads "Level", or shows the first panel and hides the record text.
 */
using UnityEngine;
using System;

[Serializable]
public class TouchMenu : MonoBehaviour {
	
	public AudioClip soundClip;
	
	public bool play;
	public bool instructions;
	
	public GameObject instructions1GO;
	public GameObject instructions2GO;
	public GameObject instructions3GO;

	public GUIText textoRecord;

	[NonSerialized]
	public static bool whatads2 = false;
	
	public virtual void Start () {
		Time.timeScale = 1;
		instructions1GO.SetActive(false);
		instructions2GO.SetActive(false);
		instructions3GO.SetActive(false);
	}
	
	public virtual void OnMouseDown () {
		GetComponent<AudioSource>().PlayOneShot(soundClip);

		// play is checked first, so if both flags are set, instructions is ignored.
		if(play == true){
			if(whatads2){
				InterstitialControl.ShowRandomInterstitial();
			}else{
				InterstitialControl.ShowUnityAdsVideo();
			}

			// Because whatads2 is static, the toggle persists across loads: first play shows the
			// video, the next an interstitial.
			whatads2 = !whatads2;
			Application.LoadLevel("Level");
		} else if(instructions == true){
			
			textoRecord.enabled = false ;
			instructions1GO.SetActive(true);
			instructions2GO.SetActive(false);
			instructions3GO.SetActive(false);
			
		}
		
	}
}
