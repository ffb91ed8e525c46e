/*
 * A mummy chases the Player-tagged object each frame with its NavMeshAgent, picks a walk animation
 * from how far it has moved, and on contact costs the player a life and removes itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class Momia : MonoBehaviour {

	private NavMeshAgent agent;
	private exSpriteAnimation spanim;
	private GameObject target;
	Vector3 destino;

	float posicionX;
	float posicionZ;

	public void Start () {

		target = GameObject.FindGameObjectWithTag ("Player");
		agent = GetComponent<NavMeshAgent> ();
		// Agent rotation is off so the agent does not overwrite the fixed x 90 tilt set below.
		agent.updateRotation = false;
		spanim = (exSpriteAnimation)GetComponent (typeof(exSpriteAnimation));
	
		posicionX = this.transform.position.x;
		posicionZ = this.transform.position.z;

		Vector3 eulerRotation = new Vector3 (90, 0, 0);
		Quaternion auxRotation = this.gameObject.transform.rotation;
		auxRotation.eulerAngles = eulerRotation;
		this.gameObject.transform.rotation = auxRotation;
	}
	
	public void Update () 
	{
		destino = new Vector3 (target.transform.position.x, target.transform.position.y, target.transform.position.z);
		agent.SetDestination (destino);


		// Baselines move only when an animation starts, so drift under 0.5 units changes nothing:
		// x going from 1.0 to 1.6 plays mummy_RIGHT and resets posicionX to 1.6.
		if (this.transform.position.x - posicionX > 0.5f) {
			spanim.Play ("mummy_RIGHT");
			posicionX = this.transform.position.x;
		}
		if (this.transform.position.z - posicionZ < -0.5f) {
			spanim.Play ("mummy_FRONT");
			posicionZ = this.transform.position.z;
		}
		if (this.transform.position.x - posicionX < -0.5f) {
			spanim.Play ("mummy_LEFT");
			posicionX = this.transform.position.x;
		}
		if (this.transform.position.z - posicionZ > 0.5f) {
			spanim.Play ("mummy_BACK");
			posicionZ = this.transform.position.z;
		}

		// Decrementing momias keeps the carried count matching the mummies still alive.
		if (Vector3.Distance (this.transform.position, target.transform.position) < 0.75f) {
			PlayerMove.momias--;
			target.SendMessage ("RestaVida");
			Destroy (this.gameObject);
		}


	}
}
