using UnityEngine;

public class Musica : MonoBehaviour {

	static public Musica instance = null;

	public void Awake ()
	{
		// Only the first instance persists across scene loads so the music keeps playing; later
		// copies are left as they are.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
}
