/*
 * Swaps this object's material to the Spanish version when the system language is Spanish and to
 * the English one for every other language.
 */
using UnityEngine;

public class LanguajeControl : MonoBehaviour {

	private string idioma;
	private bool spanish;
	public Material SpainMaterial;
	public Material EnglishMaterial;

	public void Awake ()
	{
		idioma = Application.systemLanguage.ToString ();
	}

	public void Start ()
	{
		// English and unlisted languages share the English result.
		switch (idioma) {
			case "Spanish":
				spanish = true;
				break;

			case "English":
				spanish = false;
				break;

			default:
				spanish = false;
				break;
		}

		LanguajeText (spanish);
	}

	public void LanguajeText(bool spain)
	{
		if (spain) {
			this.gameObject.GetComponent<Renderer> ().material = SpainMaterial;
		} else {
			this.gameObject.GetComponent<Renderer> ().material = EnglishMaterial;
		}
	}
}
