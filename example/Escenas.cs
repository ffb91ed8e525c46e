/*
 * Registers two scene builders with Motor, which runs one when its scene loads to create and wire
 * that scene's objects in code. Objeto places an object at (x, 0, z) with an optional named
 * material; Con adds a script and fills its public Material and AudioClip fields with blank assets
 * named after each field. Menu chains three instruction pages and hands them, with the record
 * text, to both buttons. Nivel sets a 5 by 4 grid of tombs among path squares, then adds the door,
 * explorer, arrows and GUI, which share the prefabs made first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds the scenes "Menu" (level 0) and "Level" (level 1) from the scripts, wired as the inspector
/// would. Art is blank: a material or clip is a name, that of the field it fills.
/// </summary>
public static class Escenas {

	/// <summary>
	/// A turn of 90 degrees about x: TransformDirection turns local up (0, 1, 0) into about (0, 0,
	/// 1), pointing it along world z.
	/// </summary>
	static readonly Quaternion tumbado = new Quaternion { eulerAngles = new Vector3 (90, 0, 0) };

	public static void Registrar ()
	{
		// The order sets the indices LoadLevel(int) uses: Menu is 0 and Level is 1.
		Motor.Escena ("Menu", Menu);
		Motor.Escena ("Level", Nivel);
	}

	static GameObject Objeto (string nombre, float x = 0, float z = 0, string material = null)
	{
		var objeto = new GameObject (nombre);
		objeto.transform.position = new Vector3 (x, 0, z);
		if (material != null)
			objeto.AddComponent<Renderer> ().material = new Material { name = material };
		return objeto;
	}

	// Adds a script with every material and clip field filled.
	static T Con<T> (this GameObject objeto) where T : Component, new ()
	{
		var script = objeto.AddComponent<T> ();
		foreach (var campo in typeof (T).GetFields ())
			if (campo.FieldType == typeof (Material) || campo.FieldType == typeof (AudioClip)) {
				var arte = (UnityEngine.Object)Activator.CreateInstance (campo.FieldType);
				arte.name = campo.Name;
				campo.SetValue (script, arte);
			}
		return script;
	}

	static void Menu ()
	{
		Objeto ("Musica").Con<Musica> ().gameObject.AddComponent<AudioSource> ();
		Objeto ("EscapeControl").Con<EscapeControl> ().isMenu = true;
		Objeto ("Intersticial").Con<Intersticial> ();
		var record = Objeto ("Record", 0, -3).Con<GUIText> ();
		record.gameObject.Con<Record> ();

		var paginas = new GameObject[3];
		// Built from the last page back, so paginas[i + 1] already exists when page i links to it;
		// the last page gets no next.
		for (int i = 2; i >= 0; i--) {
			paginas[i] = Objeto ("Instrucciones" + (i + 1));
			paginas[i].AddComponent<Renderer> ();
			paginas[i].AddComponent<AudioSource> ();
			paginas[i].Con<LanguajeControl> ();
			var pagina = paginas[i].Con<TouchPaginasInstrucciones> ();
			pagina.next = i < 2;
			pagina.nextGO = i < 2 ? paginas[i + 1] : null;
			pagina.textoRecord = record;
		}

		foreach (var nombre in new[] { "Jugar", "Instrucciones" }) {
			// Jugar sits at z = 2 and Instrucciones at z = 0; each button's material is named
			// after it.
			var boton = Objeto (nombre, 0, nombre == "Jugar" ? 2 : 0, nombre);
			boton.AddComponent<AudioSource> ();
			var menu = boton.Con<TouchMenu> ();
			menu.play = nombre == "Jugar";
			menu.instructions = !menu.play;
			menu.instructions1GO = paginas[0];
			menu.instructions2GO = paginas[1];
			menu.instructions3GO = paginas[2];
			menu.textoRecord = record;
		}
	}

	static void Nivel ()
	{
		var GUI = Objeto ("GUI", 0, 15);
		GUI.tag = "GUI";

		// Removed from the scene list, the prefab never wakes or updates; components added after
		// this line still go into every Instantiate copy.
		var momia = Motor.Prefab (Objeto ("Momia"));
		momia.transform.rotation = tumbado;
		momia.Con<Momia> ();
		momia.AddComponent<NavMeshAgent> ();
		momia.AddComponent<exSpriteAnimation> ();
		var pisada = Motor.Prefab (Objeto ("Pisada", material: "pisada"));

		// Tomb k fills the 3 x 2 block of column (k-1) % 5, row (k-1) / 5 between the paths.
		var tumbas = Enumerable.Range (1, 20).Select (k => {
			// Example: k = 7 gives column 1, row 1, so (6, 4.5); k = 20 gives (18, 10.5).
			var tumba = Objeto ("Tumba" + k, (k - 1) % 5 * 4 + 2, (k - 1) / 5 * 3 + 1.5f, "tumba");
			tumba.AddComponent<AudioSource> ();
			var manager = tumba.Con<TumbaManager> ();
			manager.num_tumba = k;
			manager.momiaPrefab = momia;
			return tumba;
		}).ToArray ();

		// Path squares; the 14 around a tomb's block, corners included, are its adjacent ones.
		for (int x = 0; x <= 20; x++)
			for (int z = 0; z <= 12; z++)
				if (x % 4 == 0 || z % 3 == 0)
					Casilla (x, z, pisada).tumbasAdyacentes = tumbas.Where (t => Math.Abs (t.transform.position.x - x) <= 2 && Math.Abs (t.transform.position.z - z) <= 1.5f).ToArray ();
		// The door square lies one row past the top path row (z = 12), on the spot where the
		// explorer starts.
		var puerta = Casilla (0, 13, pisada);
		puerta.gameObject.tag = "Puerta";
		puerta.tumbasAdyacentes = new GameObject[0];

		var explorador = Objeto ("Explorador", 0, 13);
		explorador.tag = "Player";
		explorador.transform.rotation = tumbado;
		explorador.Con<PlayerMove> ().GUIManagerGO = GUI;
		explorador.AddComponent<CharacterController> ();
		explorador.AddComponent<exSpriteAnimation> ();
		explorador.AddComponent<AudioSource> ();

		// One arrow per Direction value, all at (24, 0, 6) and named after the value, which is the
		// name a tap looks up.
		foreach (Direction direccion in Enum.GetValues (typeof (Direction)))
			Objeto (direccion.ToString (), 24, 6, "flecha").Con<Flecha> ().direccion = direccion;

		var manager = GUI.Con<GUImanager> ();
		manager.graficosVidas = Enumerable.Range (0, 5).Select (i => Objeto ("Vida" + i, i, 14, "vida")).ToArray ();
		manager.graficoPergamino = Objeto ("IconoPergamino", 6, 14, "pergamino");
		manager.graficoLlave = Objeto ("IconoLlave", 7, 14, "llave");
		manager.graficoSarcofago = Objeto ("IconoSarcofago", 8, 14, "sarcofago");
		manager.guiTesorosTexto = Objeto ("Tesoros", 10, 14).Con<GUIText> ();
		manager.guiTesorosTextoSombra = Objeto ("TesorosSombra", 10, 14).Con<GUIText> ();
		manager.gameoverGO = Objeto ("GameOver", 10, 6, "gameover");
		manager.gameoverGO.Con<GameOver> ().gameObject.AddComponent<AudioSource> ();
		manager.momiaPrefab = momia;
		// Six spawn points at x = 0, 4, ... 20 on z = 0, the bottom path row.
		manager.spawnPoints = Enumerable.Range (0, 6).Select (i => Objeto ("Aparicion", i * 4, 0).transform).ToArray ();

		Objeto ("RellenarTumbas").Con<RellenarTumbas> ();
		Objeto ("EscapeControl").Con<EscapeControl> ();
	}

	static CasillaManager Casilla (int x, int z, GameObject pisada)
	{
		var casilla = Objeto ("Casilla", x, z);
		// CharacterController.Move finds this Collider when the explorer comes within half a unit
		// of the square on x and z, and then sends OnTriggerEnter to this square's scripts.
		casilla.AddComponent<Collider> ();
		var manager = casilla.Con<CasillaManager> ();
		manager.pisada = pisada;
		return manager;
	}
}
