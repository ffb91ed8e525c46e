// Stand-in for the Unity engine (UnityEngine), the host of the scripts in src/: not Unity itself.
// It holds only the members the scripts call and the engine behaviour they rely on, plus Motor:
// the few calls with which the host registers and loads scenes, runs a frame, touches an object and
// holds a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute {}

	public enum KeyCode { Escape }

	public enum SystemLanguage { English, Spanish, Unknown }

	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) => original.Copiar (position, rotation);

		// The object goes at the end of the frame.
		public static void Destroy (Object obj) => Motor.destruir.Add ((GameObject)obj);

		public static void DontDestroyOnLoad (Object target) => Motor.conservar.Add ((GameObject)target);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> componentes = new List<Component> ();
		bool despierto;

		// A new object belongs to the scene being built; Awake waits until that scene is loaded.
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Motor.objetos.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			componentes.Add (c);
			return c;
		}

		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));

		public Component GetComponent (Type type) => componentes.FirstOrDefault (type.IsInstanceOfType);

		public void SetActive (bool value)
		{
			activeSelf = value;
			Despertar ();
		}

		public void SendMessage (string methodName) => Enviar (methodName);

		public static GameObject Find (string name) => Motor.Activos.FirstOrDefault (o => o.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => Motor.Activos.FirstOrDefault (o => o.tag == tag);

		internal void Enviar (string metodo, params object[] argumentos)
		{
			foreach (var c in componentes.ToList ())
				Motor.Llamar (c, metodo, argumentos);
		}

		// Awake runs once, when the object is first active in the scene; a prefab never runs.
		internal void Despertar ()
		{
			if (activeSelf && !despierto && Motor.objetos.Contains (this)) {
				despierto = true;
				Enviar ("Awake");
			}
		}

		internal GameObject Copiar (Vector3 posicion, Quaternion rotacion)
		{
			var copia = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copia.componentes = componentes.Select (c => c.Copia (copia)).ToList ();
			copia.transform = copia.GetComponent<Transform> ();
			copia.transform.position = posicion;
			copia.transform.rotation = rotacion;
			copia.Despertar ();
			return copia;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		internal bool iniciado;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public Component GetComponent (Type type) => gameObject.GetComponent (type);

		internal Component Copia (GameObject duenio)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = duenio;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Motor.Rutina (this, routine);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 TransformDirection (Vector3 direction) => rotation.Rotar (direction);
	}

	public class Collider : Behaviour {}

	public class CharacterController : Collider {
		List<Collider> sobre = new List<Collider> ();

		// Moves, then sends OnTriggerEnter to each enabled collider whose square (one unit on x and z
		// around its object) the controller now lies on and did not before.
		public void Move (Vector3 motion)
		{
			var p = transform.position += motion;
			var ahora = Motor.Activos.SelectMany (o => o.componentes.OfType<Collider> ())
				.Where (c => c != this && c.enabled && Math.Abs (c.transform.position.x - p.x) < 0.5f && Math.Abs (c.transform.position.z - p.z) < 0.5f).ToList ();
			foreach (var c in ahora.Except (sobre))
				c.gameObject.Enviar ("OnTriggerEnter", this);
			sobre = ahora;
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		// The speaker's stand-in.
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class WaitForSeconds {
		internal float segundos;

		public WaitForSeconds (float seconds)
		{
			segundos = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 ();
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public override string ToString () => $"({Cifra (x)}, {Cifra (y)}, {Cifra (z)})";

		static double Cifra (float f) => Math.Round (f, 2) + 0.0;
	}

	public struct Quaternion {
		public Vector3 eulerAngles { get; set; }

		// As Unity turns: z degrees about z, then x about x, then y about y.
		internal Vector3 Rotar (Vector3 v)
		{
			Girar (ref v.x, ref v.y, eulerAngles.z);
			Girar (ref v.y, ref v.z, eulerAngles.x);
			Girar (ref v.z, ref v.x, eulerAngles.y);
			return v;
		}

		static void Girar (ref float a, ref float b, float grados)
		{
			double r = grados * Math.PI / 180, c = Math.Cos (r), s = Math.Sin (r);
			(a, b) = ((float)(a * c - b * s), (float)(a * s + b * c));
		}
	}

	public static class Time {
		public static float timeScale = 1;
		// One fixed frame of 1/50 s, scaled.
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Random {
		static System.Random azar = new System.Random ();

		public static int Range (int min, int max) => azar.Next (min, max);
	}

	public static class Screen {
		public static int width, height;
		public static bool fullScreen;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Input {
		internal static HashSet<KeyCode> teclas = new HashSet<KeyCode> ();
		// The key that went down this frame.
		internal static KeyCode? pulsada;

		public static bool GetKey (KeyCode key) => teclas.Contains (key);

		public static bool GetKeyDown (KeyCode key) => pulsada == key;
	}

	// Ints kept as "key=value" lines in a small file: PREFS_FILE, else ~/.tumbas.prefs. Each SetInt
	// writes the file, so Save has nothing left to do.
	public static class PlayerPrefs {
		static string Archivo => Environment.GetEnvironmentVariable ("PREFS_FILE") ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".tumbas.prefs");

		static Dictionary<string, int> Leer () => File.Exists (Archivo)
			? File.ReadLines (Archivo).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static bool HasKey (string key) => Leer ().ContainsKey (key);

		public static int GetInt (string key) => Leer ().TryGetValue (key, out int v) ? v : 0;

		public static void SetInt (string key, int value)
		{
			var datos = Leer ();
			datos[key] = value;
			File.WriteAllLines (Archivo, datos.Select (p => p.Key + "=" + p.Value));
		}

		public static void Save () {}
	}

	public static class Application {
		public static int loadedLevel => Motor.nivel;
		public static string loadedLevelName => Motor.escenas[Motor.nivel].nombre;

		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch {
			"es" => SystemLanguage.Spanish,
			"en" => SystemLanguage.English,
			_ => SystemLanguage.Unknown
		};

		// The scene changes at the end of the frame.
		public static void LoadLevel (string name) => Motor.pendiente = name;

		public static void LoadLevel (int index) => Motor.pendiente = Motor.escenas[index].nombre;

		public static void Quit () => Motor.salir = true;
	}

	/// <summary>
	/// The host's loop: scenes, frames, touches and keys.
	/// </summary>
	public static class Motor {
		internal static List<GameObject> objetos = new List<GameObject> (), destruir = new List<GameObject> ();
		internal static HashSet<GameObject> conservar = new HashSet<GameObject> ();
		internal static List<(string nombre, Action construir)> escenas = new List<(string, Action)> ();
		internal static int nivel;
		internal static string pendiente;
		static List<(MonoBehaviour duenio, IEnumerator pasos, float espera)> rutinas = new List<(MonoBehaviour, IEnumerator, float)> ();
		public static bool salir;

		public static IEnumerable<GameObject> Activos => objetos.Where (o => o.activeSelf);

		public static void Escena (string nombre, Action construir) => escenas.Add ((nombre, construir));

		public static GameObject Prefab (GameObject objeto)
		{
			objetos.Remove (objeto);
			return objeto;
		}

		// The old scene's objects go, but those given to DontDestroyOnLoad; the new one is built and
		// woken.
		public static void Cargar (string nombre)
		{
			objetos.RemoveAll (o => !conservar.Contains (o));
			nivel = escenas.FindIndex (e => e.nombre == nombre);
			escenas[nivel].construir ();
			foreach (var o in objetos.ToList ())
				o.Despertar ();
		}

		public static void Frame ()
		{
			var componentes = objetos.SelectMany (o => o.componentes).ToList ();
			foreach (var c in componentes.Where (c => !c.iniciado && Activo (c))) {
				c.iniciado = true;
				Llamar (c, "Start");
			}
			foreach (var c in componentes.Where (c => c.iniciado && Activo (c)))
				Llamar (c, "Update");
			var esperando = rutinas;
			rutinas = new List<(MonoBehaviour, IEnumerator, float)> ();
			foreach (var (duenio, pasos, espera) in esperando)
				if (!objetos.Contains (duenio.gameObject))
					continue;
				else if (espera - Time.deltaTime > 0)
					rutinas.Add ((duenio, pasos, espera - Time.deltaTime));
				else
					Rutina (duenio, pasos);
			objetos.RemoveAll (destruir.Contains);
			destruir.Clear ();
			if (pendiente != null) {
				Cargar (pendiente);
				pendiente = null;
			}
		}

		public static void Tocar (string nombre, int frames)
		{
			var objeto = GameObject.Find (nombre);
			objeto?.SendMessage ("OnMouseDown");
			for (int i = 0; i < frames; i++)
				Frame ();
			objeto?.SendMessage ("OnMouseUp");
		}

		public static void Tecla (KeyCode tecla, int frames)
		{
			Input.teclas.Add (tecla);
			Input.pulsada = tecla;
			for (int i = 0; i < frames; i++) {
				Frame ();
				Input.pulsada = null;
			}
			Input.teclas.Remove (tecla);
		}

		static bool Activo (Component c) => c.gameObject.activeSelf && !(c is Behaviour b && !b.enabled);

		// A coroutine runs up to its first yield at once; a WaitForSeconds holds it for that much
		// scaled time.
		internal static void Rutina (MonoBehaviour duenio, IEnumerator pasos)
		{
			if (pasos.MoveNext ())
				rutinas.Add ((duenio, pasos, (pasos.Current as WaitForSeconds)?.segundos ?? 0));
		}

		// Unity's messages: found by name, private ones too; one that returns IEnumerator starts as a
		// coroutine.
		internal static void Llamar (Component c, string metodo, params object[] argumentos)
		{
			var m = c.GetType ().GetMethod (metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters ().Length == argumentos.Length && m.Invoke (c, argumentos) is IEnumerator pasos)
				Rutina ((MonoBehaviour)c, pasos);
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public bool updateRotation = true;
		Vector3? destino;

		public bool SetDestination (Vector3 target)
		{
			destino = target;
			return true;
		}

		// Straight toward the destination, speed units a second.
		void Update ()
		{
			if (destino is Vector3 d) {
				var falta = d - transform.position;
				float paso = speed * Time.deltaTime, distancia = falta.magnitude;
				transform.position = distancia <= paso ? d : transform.position + falta * (paso / distancia);
			}
		}
	}
}
