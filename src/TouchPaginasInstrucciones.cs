/*
 * Clicking an instruction page plays a sound and hides it, then shows the next page or, on the
 * last one, the record text.
 */
using UnityEngine;

public class TouchPaginasInstrucciones : MonoBehaviour {

	public AudioClip soundClip;
	public bool next;
	public GameObject nextGO;
	public GUIText textoRecord;

	public void OnMouseDown ()
	{
		GetComponent<AudioSource> ().PlayOneShot (soundClip);
		if (next == true) {
			nextGO.SetActive (true);
			this.gameObject.SetActive (false);
		} else {
			textoRecord.enabled = true;
			this.gameObject.SetActive (false);
		}
	}
}
