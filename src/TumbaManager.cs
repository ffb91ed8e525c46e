/*
 * Each tomb is opened by visits from neighbouring tiles: on the fourteenth CasillaVisitada it
 * reveals the code stored for it in RellenarTumbas.arrayTumbas, sets the matching PlayerMove flag
 * or treasure, plays a sound, swaps its material and refreshes the HUD. A mummy code instead runs
 * a five-second reveal that ends by spawning a mummy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum ContenidoTumba 
{
	llave, sarcofago, pergamino, tesoro, vacio
}

public class TumbaManager : MonoBehaviour {

	private int casillasDescubiertas;

	public int num_tumba;
	public Material tumbaVacia;
	public Material llave;
	public Material sarcofago;
	public Material pergamino;
	public Material tesoro;

	public Material momia1;
	public Material momia2;
	public Material momia3;
	public Material momia4;
	public Material momia5;
	public GameObject momiaPrefab;

	public AudioClip abriendoTumbaSnd;
	public AudioClip llaveSnd, sarcofagoSnd, pergaminoSnd, tesoroSnd;

	private GameObject GUI_GO;

	public void Awake()
	{
		GUI_GO = GameObject.FindGameObjectWithTag ("GUI");
	}

	public void CasillaVisitada()
	{
		casillasDescubiertas++;
		// Counting is per tomb; visits past the fourteenth also call the reveal.
		if (casillasDescubiertas > 13)
			ComprobarContenidoTumba ();
	}

	public void ComprobarContenidoTumba ()
	{
		
		// num_tumba is 1-based, so it must lie from 1 to 20 to index the array.
		if (RellenarTumbas.arrayTumbas[num_tumba-1] == 0) {
			this.gameObject.GetComponent<Renderer> ().material = tumbaVacia;

		} else if (RellenarTumbas.arrayTumbas[num_tumba-1] == 1) {
			PlayerMove.llave = true;
			GetComponent<AudioSource> ().PlayOneShot (llaveSnd);
			this.gameObject.GetComponent<Renderer> ().material = llave;
			GUI_GO.SendMessage ("ControlaGUI");
		} else if (RellenarTumbas.arrayTumbas[num_tumba-1] == 2) {
			PlayerMove.sarcofago = true;
			GetComponent<AudioSource> ().PlayOneShot (sarcofagoSnd);
			this.gameObject.GetComponent<Renderer> ().material = sarcofago;
			GUI_GO.SendMessage ("ControlaGUI");
		} else if (RellenarTumbas.arrayTumbas[num_tumba-1] == 3) {
			PlayerMove.pergamino = true;
			GetComponent<AudioSource> ().PlayOneShot (pergaminoSnd);
			this.gameObject.GetComponent<Renderer> ().material = pergamino;
			GUI_GO.SendMessage ("ControlaGUI");
		} else if (RellenarTumbas.arrayTumbas[num_tumba-1] == 4) {
			// Each treasure tomb adds 10, which GUImanager later compares against the saved
			// record.
			PlayerMove.tesoros += 10;
			GetComponent<AudioSource> ().PlayOneShot (tesoroSnd);
			this.gameObject.GetComponent<Renderer> ().material = tesoro;
			GUI_GO.SendMessage ("ControlaGUI");
		} else if (RellenarTumbas.arrayTumbas[num_tumba-1] == 5) {
			StartCoroutine (ApareceMomia ());
		}


	}

	/// <summary>
	/// Materials change one second apart, then the spawned mummy raises momias, which
	/// SiguienteNivel does not reset, so the next level spawns one more.
	/// </summary>
	public IEnumerator ApareceMomia () {
		GetComponent<AudioSource> ().PlayOneShot (abriendoTumbaSnd);
		yield return new WaitForSeconds (1);
		this.gameObject.GetComponent<Renderer> ().material = momia1;
		yield return new WaitForSeconds (1);
		this.gameObject.GetComponent<Renderer> ().material = momia2;
		yield return new WaitForSeconds (1);
		this.gameObject.GetComponent<Renderer> ().material = momia3;
		yield return new WaitForSeconds (1);
		this.gameObject.GetComponent<Renderer> ().material = momia4;
		yield return new WaitForSeconds (1);
		this.gameObject.GetComponent<Renderer> ().material = momia5;
		Instantiate (momiaPrefab, this.transform.position, momiaPrefab.transform.rotation);
		PlayerMove.momias++;
	}
}
