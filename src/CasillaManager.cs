/*
 * Floor tiles react to the player: a Puerta-tagged tile sends SiguienteNivel to the GUI object
 * once PlayerMove holds both key and sarcophagus, other tiles report a visit to each adjacent
 * tomb, and every tile then drops a footprint facing the direction Flecha last stored in
 * rotacionPisada.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CasillaManager : MonoBehaviour {

	public GameObject pisada;
	public GameObject[] tumbasAdyacentes;
	[System.NonSerialized]
	public static string rotacionPisada;

	private Quaternion rotacion;

	private GameObject GUI_GO;

	public void Awake()
	{
		GUI_GO = GameObject.FindGameObjectWithTag ("GUI");
	}

	IEnumerator OnTriggerEnter (Collider other)
	{

		if (other.tag == "Player") {

			if (this.tag == "Puerta") {
				if (PlayerMove.llave == true && PlayerMove.sarcofago == true)
					GUI_GO.SendMessage ("SiguienteNivel");
			} else {
				// Disabling the collider makes each ordinary tile count one visit only; the door
				// keeps its collider so it can be entered again.
				this.gameObject.GetComponent<Collider> ().enabled = false;
				foreach (GameObject tumba in tumbasAdyacentes)
					tumba.SendMessage ("CasillaVisitada");
			}

			// All cases tilt by x 90 and differ only in yaw; an unset direction matches no case
			// and leaves no footprint.
			switch (rotacionPisada) {
				case "arriba":
					rotacion.eulerAngles = new Vector3 (90, 0, 0);
					yield return new WaitForSeconds (0.2f);
					Instantiate (pisada, this.transform.position, rotacion);

					break;

				case "abajo":
					rotacion.eulerAngles = new Vector3 (90, 180, 0);
					yield return new WaitForSeconds (0.2f);
					Instantiate (pisada, this.transform.position, rotacion);

					break;

				case "izquierda":
					rotacion.eulerAngles = new Vector3 (90, 270, 0);
					yield return new WaitForSeconds (0.2f);
					Instantiate (pisada, this.transform.position, rotacion);

					break;

				case "derecha":
					rotacion.eulerAngles = new Vector3 (90, 90, 0);
					yield return new WaitForSeconds (0.2f);
					Instantiate (pisada, this.transform.position, rotacion);

					break;
			}
		}
	}
}
