/*
 * Drives the game through Programa.Ejecutar with the console captured, so ads and sounds can be
 * asserted from the printed text. Everything the tests touch is process-wide (Motor's scene and
 * object lists, PlayerMove's statics, Time.timeScale, Console.Out), which is why parallel runs are
 * disabled and each test loads its scene and resets the state it uses. Menu and Nivel load a scene
 * and run one frame, so Start has run before the test acts.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game, through the scenes the example builds and the commands it takes. The tests
/// share one engine: each loads its own scene and sets the state it needs.
/// </summary>
public class PruebasDelJuego {

	/// <summary>
	/// A unique temp file per run, so records never mix with the user's prefs file or with another
	/// run's.
	/// </summary>
	static readonly string record = Path.Combine (Path.GetTempPath (), "tumbas-" + Guid.NewGuid () + ".prefs");

	static PruebasDelJuego ()
	{
		// PlayerPrefs reads this variable on every access, so all prefs calls from here on use the
		// temp file.
		Environment.SetEnvironmentVariable ("PREFS_FILE", record);
		Escenas.Registrar ();
	}

	// Runs the example's commands; returns what the console said meanwhile.
	static string Correr (params string[] comandos)
	{
		var antes = Console.Out;
		var salida = new StringWriter ();
		Console.SetOut (salida);
		try {
			foreach (var comando in comandos)
				Programa.Ejecutar (comando);
		} finally {
			Console.SetOut (antes);
		}
		return salida.ToString ();
	}

	static string Menu ()
	{
		Motor.Cargar ("Menu");
		return Correr ("wait 1");
	}

	// A fresh game; with momias at -1 the level brings no mummy.
	static void Nivel (int momias = -1)
	{
		// These statics outlive scene loads, so each game starts with them reset.
		PlayerMove.llave = PlayerMove.sarcofago = PlayerMove.pergamino = false;
		PlayerMove.vidas = 5;
		PlayerMove.tesoros = 0;
		PlayerMove.momias = momias;
		CasillaManager.rotacionPisada = null;
		// Frames step 0.02 * timeScale seconds, and a game over leaves the scale at 0, which would
		// freeze moves and coroutines.
		Time.timeScale = 1;
		Motor.Cargar ("Level");
		Correr ("wait 1");
	}

	static GameObject Explorador => GameObject.FindGameObjectWithTag ("Player");

	static int Momias => Motor.Activos.Count (o => o.GetComponent<Momia> () != null);

	static string Material (string objeto) => GameObject.Find (objeto).GetComponent<Renderer> ().material.name;

	static string Texto (string objeto) => GameObject.Find (objeto).GetComponent<GUIText> ().text;

	[Fact]
	public void JugarCargaElNivelAlternandoElAnuncio ()
	{
		TouchMenu.whatads2 = false;
		Menu ();
		// A tap runs one frame between OnMouseDown and OnMouseUp; the load it asks for happens at
		// the end of that frame.
		Assert.Contains ("ad: video", Correr ("tap Jugar"));
		Assert.Equal ("Level", Application.loadedLevelName);
		Menu ();
		Assert.Contains ("ad: interstitial", Correr ("tap Jugar"));
	}

	[Fact]
	public void InstruccionesPasanDePaginaYVuelvenAlRecord ()
	{
		Menu ();
		var texto = GameObject.Find ("Record").GetComponent<GUIText> ();
		// The scene order is Instrucciones3, 2, 1, then the buttons, so with page 1 showing the
		// list reads "Instrucciones1 Instrucciones", the last name being the button.
		string Paginas () => string.Join (" ", Motor.Activos.Select (o => o.name).Where (n => n.StartsWith ("Instrucciones")));

		Correr ("tap Instrucciones");
		Assert.Equal ("Instrucciones1 Instrucciones", Paginas ());
		Assert.False (texto.enabled);
		Correr ("tap Instrucciones1");
		Assert.Equal ("Instrucciones2 Instrucciones", Paginas ());
		Correr ("tap Instrucciones2", "tap Instrucciones3");
		Assert.Equal ("Instrucciones", Paginas ());
		Assert.True (texto.enabled);
	}

	[Fact]
	public void RecordSeCreaEnCeroYSoloSube ()
	{
		File.Delete (record);
		Menu ();
		Assert.True (PlayerPrefs.HasKey ("record"));
		Assert.Equal ("0", Texto ("Record"));

		Nivel ();
		var GUI = GameObject.FindGameObjectWithTag ("GUI");
		PlayerMove.tesoros = 30;
		GUI.SendMessage ("GameOver");
		PlayerMove.tesoros = 20;
		GUI.SendMessage ("GameOver");
		Menu ();
		Assert.Equal ("30", Texto ("Record"));
	}

	[Fact]
	public void FlechaMueveAlExploradorSobreElSuelo ()
	{
		Nivel ();
		var sprite = Explorador.GetComponent<exSpriteAnimation> ();

		Correr ("hold Arriba 10");
		// 1.2 units in ten frames: 0.12 a frame, or 6 a second at timeScale 1.
		Assert.Equal (14.2, Explorador.transform.position.z, 3);
		Assert.Equal (0, Explorador.transform.position.x, 3);
		Assert.Equal ("explorer_BACK", sprite.clip);
		Correr ("wait 5");
		Assert.Equal (14.2, Explorador.transform.position.z, 3);
		Assert.Null (sprite.clip);
	}

	[Fact]
	public void CasillaCuentaUnaVezYDejaPisada ()
	{
		Nivel ();
		int Visitas (string tumba) => (int)typeof (TumbaManager).GetField ("casillasDescubiertas", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue (GameObject.Find (tumba).GetComponent<TumbaManager> ());

		Correr ("hold Abajo 34", "hold Arriba 10", "hold Abajo 10", "wait 15");
		// Walking down x = 0 from the door crosses z = 12, 11, 10 and 9, the squares beside
		// Tumba16 (x = 2, z = 10.5); z = 9 also borders Tumba11 (z = 7.5). The later walk back and
		// forth adds nothing.
		Assert.Equal (4, Visitas ("Tumba16"));
		Assert.Equal (1, Visitas ("Tumba11"));
		var pisadas = Motor.Activos.Where (o => o.name == "Pisada").ToList ();
		Assert.Equal (4, pisadas.Count);
		Assert.Equal (new Vector3 (0, 0, 9), pisadas.Last ().transform.position);
		Assert.Equal (new Vector3 (90, 180, 0), pisadas.Last ().transform.rotation.eulerAngles);
	}

	[Fact]
	public void TumbaSeAbreEnLaCasilla14 ()
	{
		Nivel ();
		// Index 15 holds Tumba16's content; 4 shows as a treasure here.
		RellenarTumbas.arrayTumbas[15] = 4;

		// The route covers 13 of the 14 path squares around Tumba16: x = 0 and 4 for z = 9 to 12,
		// plus x = 1 to 3 on z = 9 and 12. The next short step covers the last one.
		Correr ("hold Abajo 34", "hold Derecha 33", "hold Arriba 25", "hold Izquierda 20");
		Assert.Equal ("tumba", Material ("Tumba16"));
		Correr ("hold Izquierda 2");
		Assert.Equal ("tesoro", Material ("Tumba16"));
		Assert.Equal ("10", Texto ("Tesoros"));
		Assert.Equal ("10", Texto ("TesorosSombra"));
	}

	[Fact]
	public void ContenidoDeLaTumbaPoneSuMarcaYSuIcono ()
	{
		Nivel ();
		// Tombs 1 to 4 get contents 1, 2, 3 and 0; Find sees only active objects, so a null icon
		// is a hidden one.
		new[] { 1, 2, 3, 0 }.CopyTo (RellenarTumbas.arrayTumbas, 0);
		Assert.Null (GameObject.Find ("IconoLlave"));

		for (int k = 1; k <= 4; k++)
			GameObject.Find ("Tumba" + k).SendMessage ("ComprobarContenidoTumba");
		Assert.True (PlayerMove.llave && PlayerMove.sarcofago && PlayerMove.pergamino);
		Assert.All (new[] { "IconoLlave", "IconoSarcofago", "IconoPergamino" }, icono => Assert.NotNull (GameObject.Find (icono)));
		Assert.Equal ("sarcofago", Material ("Tumba2"));
		Assert.Equal ("tumbaVacia", Material ("Tumba4"));
	}

	[Fact]
	public void TumbaDeMomiaLaSueltaTrasCincoSegundos ()
	{
		Nivel ();
		RellenarTumbas.arrayTumbas[0] = 5;
		GameObject.Find ("Tumba1").SendMessage ("ComprobarContenidoTumba");

		// 240 frames are 4.8 s, short of five; 20 more make 5.2 s.
		Correr ("wait 240");
		Assert.Equal (0, Momias);
		Correr ("wait 20");
		Assert.Equal ("momia5", Material ("Tumba1"));
		Assert.Equal (1, Momias);
		Assert.Equal (1, PlayerMove.momias);
	}

	[Fact]
	public void MomiaQueAlcanzaCuestaUnaVidaOElPergamino ()
	{
		Nivel (0);
		Assert.Equal (1, Momias);
		// 300 frames give the mummy 6 s to reach the explorer; the lost life hides the last icon,
		// Vida4.
		Correr ("wait 300");
		Assert.Equal (4, PlayerMove.vidas);
		Assert.Null (GameObject.Find ("Vida4"));
		Assert.NotNull (GameObject.Find ("Vida3"));
		Assert.Equal (0, Momias);
		Assert.Equal (0, PlayerMove.momias);

		Nivel (0);
		PlayerMove.pergamino = true;
		Correr ("wait 300");
		Assert.Equal (5, PlayerMove.vidas);
		Assert.False (PlayerMove.pergamino);
		Assert.Equal (0, Momias);
	}

	[Fact]
	public void SinVidasTerminaYVuelveAlMenu ()
	{
		File.Delete (record);
		Nivel (0);
		// With one life left and 20 treasures, this catch ends the game and 20 becomes the record.
		PlayerMove.vidas = 1;
		PlayerMove.tesoros = 20;
		GameOver.whatads = false;

		Correr ("wait 300");
		Assert.Equal (20, PlayerPrefs.GetInt ("record"));
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (GameObject.Find ("GameOver"));
		Assert.Equal ((5, 0, 0), (PlayerMove.vidas, PlayerMove.tesoros, PlayerMove.momias));

		Assert.Contains ("ad: video", Correr ("tap GameOver"));
		Assert.Equal ("Menu", Application.loadedLevelName);
		Correr ("wait 1");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PuertaConLlaveYSarcofagoTraeUnaMomiaMas ()
	{
		Nivel (2);
		var explorador = Explorador;
		PlayerMove.llave = true;
		// Down and back up to the door: with only the key the explorer object stays the same, so
		// the level did not reload.
		Correr ("hold Abajo 6", "hold Arriba 6");
		Assert.Same (explorador, Explorador);

		PlayerMove.sarcofago = true;
		Correr ("hold Abajo 6", "hold Arriba 6", "wait 1");
		Assert.NotSame (explorador, Explorador);
		Assert.False (PlayerMove.llave || PlayerMove.sarcofago);
		Assert.Equal (4, Momias);
	}

	[Fact]
	public void RellenarTumbasRepartePorCuenta ()
	{
		Nivel ();
		var cuenta = RellenarTumbas.arrayTumbas.GroupBy (c => c).OrderBy (g => g.Key).Select (g => (g.Key, g.Count ()));
		Assert.Equal (new[] { (0, 6), (1, 1), (2, 1), (3, 1), (4, 10), (5, 1) }, cuenta);
	}

	[Fact]
	public void EscapeVuelveAlMenuYDesdeAhiSale ()
	{
		Screen.SetResolution (0, 0, false);
		Nivel ();
		// Escape held for five frames counts as one press, since GetKeyDown is true only in the
		// first frame.
		Correr ("key Escape 5");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.Equal ((1280, 800, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.False (Motor.salir);
		Correr ("key Escape");
		Assert.True (Motor.salir);
		Motor.salir = false;
	}

	[Fact]
	public void IdiomaDelSistemaEligeElMaterial ()
	{
		var antes = CultureInfo.CurrentUICulture;
		try {
			// fr maps to SystemLanguage.Unknown, which gets the English material.
			foreach (var (cultura, material) in new[] { ("es-ES", "SpainMaterial"), ("fr-FR", "EnglishMaterial") }) {
				CultureInfo.CurrentUICulture = new CultureInfo (cultura);
				Menu ();
				Correr ("tap Instrucciones");
				Assert.Equal (material, Material ("Instrucciones1"));
			}
		} finally {
			CultureInfo.CurrentUICulture = antes;
		}
	}

	[Fact]
	public void MusicaDuraEntreEscenas ()
	{
		Menu ();
		var musica = Musica.instance.gameObject;
		Nivel ();
		Menu ();
		// Single also fails if the rebuilt menu leaves a second music object active.
		Assert.Same (musica, Motor.Activos.Single (o => o.GetComponent<Musica> () != null));
		Nivel ();
		Assert.Same (musica, Motor.Activos.Single (o => o.GetComponent<Musica> () != null));
	}

	[Fact]
	public void AnunciosDeInicioUnaVezPorEjecucion ()
	{
		// Reset by reflection so this menu load counts as the run's first, whatever earlier tests
		// loaded.
		typeof (Intersticial).GetField ("first", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		var primera = Menu ();
		Assert.Contains ("ad: banner", primera);
		Assert.Contains ("ad: interstitial", primera);
		Assert.DoesNotContain ("ad:", Menu ());
	}
}
