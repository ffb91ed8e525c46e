/*
 * Scene-level HUD and flow control: it mirrors PlayerMove's static state in the lives, item and
 * treasure displays, spawns the level's mummies, and handles level restart and game over.
 */
using UnityEngine;

public class GUImanager : MonoBehaviour {

	[SerializeField]
	public GameObject[] graficosVidas;
	public GameObject graficoPergamino;
	public GameObject graficoLlave;
	public GameObject graficoSarcofago;

	public GUIText guiTesorosTexto;
	public GUIText guiTesorosTextoSombra;

	public GameObject gameoverGO;

	public GameObject momiaPrefab;
	public Transform[] spawnPoints;
	int randomPoint;

	void Start ()
	{
		gameoverGO.SetActive (false);
		ControlaGUI ();
		InicializaMarcadorVidas ();
		InstanciaMomias ();
	}
	
	public void InicializaMarcadorVidas ()
	{
		// Shows the first vidas icons, e.g. vidas 3 turns on indices 0 to 2 and off 3 and 4; the
		// array needs at least five entries.
		for (int i = 0; i < 5; i++) {
			if (PlayerMove.vidas > i)
				graficosVidas [i].SetActive (true);
			else
				graficosVidas [i].SetActive (false);
		}
	}

	public void ControlaVida ()
	{
		// Runs after RestaVida has decremented vidas, so the new count is the icon to hide: 5 to 4
		// hides index 4.
		graficosVidas [PlayerMove.vidas].SetActive (false);

		if (PlayerMove.vidas == 0) {
			PlayerMove.vidas = 5;
			GameOver ();
		}
	}

	public void ControlaGUI ()
	{
		graficoPergamino.SetActive (PlayerMove.pergamino);
		graficoLlave.SetActive (PlayerMove.llave);
		graficoSarcofago.SetActive (PlayerMove.sarcofago);

		guiTesorosTexto.text = PlayerMove.tesoros.ToString ();
		guiTesorosTextoSombra.text = PlayerMove.tesoros.ToString ();
	}

	public void GameOver ()
	{
		// The best treasure total persists under the record key that Record shows; time stays
		// frozen and the statics reset for a new game.
		if (PlayerMove.tesoros > PlayerPrefs.GetInt ("record")) {
			PlayerPrefs.SetInt ("record", PlayerMove.tesoros);
			PlayerPrefs.Save ();
		}
		Time.timeScale = 0;

		gameoverGO.SetActive (true);

		PlayerMove.llave = false;
		PlayerMove.pergamino = false;
		PlayerMove.sarcofago = false;
		PlayerMove.vidas = 5;
		PlayerMove.tesoros = 0;
		PlayerMove.momias = 0;

	}

	public void SiguienteNivel()
	{
		
		PlayerMove.llave = false;
		PlayerMove.sarcofago = false;
		PlayerMove.pergamino = false;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void InstanciaMomias()
	{
		int numeroMomias = PlayerMove.momias;
		PlayerMove.momias = 0;
		// Spawns momias plus one, e.g. a carried count of 2 makes 3 mummies, recounting momias as
		// each appears.
		for(int i=1;i<numeroMomias+2;i++){
			Aleatorio ();
			Instantiate (momiaPrefab, spawnPoints [randomPoint].position, momiaPrefab.transform.rotation);
			PlayerMove.momias++;
		}


	}

	public void Aleatorio()
	{
		randomPoint = Random.Range (0, spawnPoints.Length - 1);

	}
}
