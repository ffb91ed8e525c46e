using UnityEngine;

public class Musica : MonoBehaviour {

	static public Musica instance = null;

	public void Awake ()
	{
		// Only the first instance persists across scene loads so the music keeps playing; later
		// copies are destroyed so that no second music plays over it.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
