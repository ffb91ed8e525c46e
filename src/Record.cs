/*
 * Shows the saved treasure record, first creating the key with 0 so a new install displays 0.
 */
using UnityEngine;

public class Record : MonoBehaviour {

	private GUIText texto;

	public void Start () {
		if (!PlayerPrefs.HasKey ("record")) {
			PlayerPrefs.SetInt ("record", 0);
			PlayerPrefs.Save ();
		}
		
		texto = (GUIText)GetComponent (typeof(GUIText));

		texto.text = PlayerPrefs.GetInt ("record").ToString ();
	}
}
