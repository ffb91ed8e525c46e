using System;
using UnityEngine;

/// <summary>
/// The host: loads "Menu", then plays the user's touches and keys, one command a line on standard
/// input, until the input ends or the game quits.
/// </summary>
public static class Programa {

	public static void Main ()
	{
		Escenas.Registrar ();
		Motor.Cargar ("Menu");
		string linea;
		while (!Motor.salir && (linea = Console.ReadLine ()) != null)
			Ejecutar (linea);
	}

	public static void Ejecutar (string linea)
	{
		var partes = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (partes.Length > 0 ? partes[0] : "") {
			case "tap":
				Motor.Tocar (partes[1], 1);
				break;

			case "hold":
				Motor.Tocar (partes[1], int.Parse (partes[2]));
				break;

			case "key":
				Motor.Tecla (Enum.Parse<KeyCode> (partes[1]), partes.Length > 2 ? int.Parse (partes[2]) : 1);
				break;

			case "wait":
				for (int i = int.Parse (partes[1]); i > 0; i--)
					Motor.Frame ();
				break;

			case "look":
				Mirar ();
				break;

			default:
				Console.WriteLine ("commands: tap NAME, hold NAME N, key NAME [N], wait N, look");
				break;
		}
	}

	// The screen's stand-in: each active object that shows something, and where.
	static void Mirar ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (var objeto in Motor.Activos) {
			var texto = objeto.GetComponent<GUIText> ();
			var sprite = objeto.GetComponent<exSpriteAnimation> ();
			var vista = texto != null ? (texto.enabled ? "\"" + texto.text + "\"" : null)
				: sprite != null ? sprite.clip ?? "(still)"
				: objeto.GetComponent<Renderer> ()?.material?.name;
			if (vista != null)
				Console.WriteLine (objeto.name + " " + objeto.transform.position + " " + vista);
		}
	}
}
