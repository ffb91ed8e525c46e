using UnityEngine;

public class EscapeControl : MonoBehaviour {

	public bool isMenu;

	public void Awake()
	{
		// Only the menu scene forces fullscreen 1280x800.
		if (isMenu)
			Screen.SetResolution (1280, 800, true);
	}

	// Update is called once per frame
	public void Update () {

		// Escape quits from the menu and returns to the menu from any other scene; the menu waits
		// for a new press, so a key still held from the level does not quit.
		if (isMenu) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit ();
			}
		} else {
			if (Input.GetKey (KeyCode.Escape)) {
				Application.LoadLevel ("Menu");
			}
		}

	}
}
