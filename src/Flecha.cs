/*
 * Each on-screen arrow, while pressed, drives the player through PlayerMove's static fields and
 * sets the footprint direction; releasing it stops movement and the walk animation.
 */
using UnityEngine;

public enum Direction
{
	Arriba, Abajo, Derecha, Izquierda
}

public class Flecha : MonoBehaviour {

	public Direction direccion;

	public void OnMouseDown()
	{
		
		switch (direccion) {
			case Direction.Arriba:
				PlayerMove.direcciones = new Vector3 (0, 1, 0);
				PlayerMove.animacion = "arriba";
				CasillaManager.rotacionPisada = "arriba";
				break;

			case Direction.Abajo:
				PlayerMove.direcciones = new Vector3 (0, -1, 0);
				PlayerMove.animacion = "abajo";
				CasillaManager.rotacionPisada = "abajo";

				break;

			case Direction.Derecha:
				PlayerMove.direcciones = new Vector3 (1, 0, 0);
				PlayerMove.animacion = "derecha";
				CasillaManager.rotacionPisada = "derecha";

				break;

			case Direction.Izquierda:
				PlayerMove.direcciones = new Vector3 (-1, 0, 0);
				PlayerMove.animacion = "izquierda";
				CasillaManager.rotacionPisada = "izquierda";

				break;
		}
	}

	/// <summary>
	/// Copying the old animation before writing ninguna makes PlayerMove.Update see a change and
	/// call Stop; rotacionPisada is kept, so footprints still face the last direction.
	/// </summary>
	public void OnMouseUp()
	{
		PlayerMove.animacionAnterior = PlayerMove.animacion;
		PlayerMove.direcciones = Vector3.zero;
		PlayerMove.animacion = "ninguna";
	}
}
