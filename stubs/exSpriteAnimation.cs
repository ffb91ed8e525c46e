// Stand-in for ex2D's exSpriteAnimation (outside code that no registry serves): draws nothing, it
// only keeps the name of the clip playing, or none after Stop.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour {

	public string clip;

	public void Play (string name)
	{
		clip = name;
	}

	public void Stop ()
	{
		clip = null;
	}
}
