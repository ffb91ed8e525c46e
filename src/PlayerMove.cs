/*
 * Moves the player by the direction Flecha writes and plays the matching sprite animation; its
 * static fields hold lives, items, treasure and mummy count, shared with other scripts and kept
 * across scene reloads.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	public float speed = 6.0f;
	private Vector3 moveDirection = Vector3.zero;
	static public Vector3 direcciones;
	private CharacterController controller;

	static public string animacion = "ninguna";
	static public string animacionAnterior = "vacia";

	private exSpriteAnimation spanim;

	static public bool llave = false;
	static public bool sarcofago = false;
	static public bool pergamino = false;
	static public int tesoros = 0;
	static public int momias = 0;

	static public int vidas = 5;
	public GameObject GUIManagerGO;

	public AudioClip sonidoMuerte;

	public void Start ()
	{
		this.controller = (CharacterController)GetComponent (typeof(CharacterController));
		spanim = (exSpriteAnimation)GetComponent (typeof(exSpriteAnimation));
	}
	
	public void Update ()
	{
		// Play runs only when animacion changes, so the clip is not restarted every frame; unknown
		// strings are ignored.
		if (animacion != animacionAnterior) {
			switch (animacion) {
				case "arriba":
					spanim.Play ("explorer_BACK");
					animacionAnterior = animacion;
					break;
			
				case "abajo":
					spanim.Play ("explorer_FRONT");
					animacionAnterior = animacion;
					break;

				case "izquierda":
					spanim.Play ("explorer_LEFT");
					animacionAnterior = animacion;
					break;

				case "derecha":
					spanim.Play ("explorer_RIGHT");
					animacionAnterior = animacion;
					break;

				case "ninguna":
					spanim.Stop ();
					animacionAnterior = animacion;
					break;
			}
		}


		// The local direction goes to world space, then scales by speed: (0,1,0) at speed 6 moves
		// 6 units per second along this object's up axis.
		moveDirection = direcciones;
		moveDirection = transform.TransformDirection (moveDirection);
		moveDirection *= speed;
		controller.Move (moveDirection * Time.deltaTime);

	}



	public void RestaVida()
	{
		// A held scroll absorbs one hit instead of a life; the sound plays either way.
		if (pergamino == false) {
			vidas--;
			GUIManagerGO.SendMessage ("ControlaVida");
		} else {
			pergamino = false;
			GUIManagerGO.SendMessage ("ControlaGUI");
		}
	
		GetComponent<AudioSource> ().PlayOneShot (sonidoMuerte);
	}



}
