/*
 * Fills the 20-entry arrayTumbas that TumbaManager reads, with codes 0 empty, 1 key, 2
 * sarcophagus, 3 scroll, 4 treasure and 5 mummy.
 */
using UnityEngine;

public class RellenarTumbas : MonoBehaviour {

	public static int[] arrayTumbas;

	private int num_tesoros = 10;

	private int llave_rand;
	private int sarcofago_rand;
	private int pergamino_rand;
	private int tesoro_rand;
	private int momia_rand;

	public void Start () 
	{
		arrayTumbas = new int[20];

		for(int i=0;i<20;i++)
		{
			arrayTumbas[i] = 0;
		}	
		// The key goes first and may take any slot; later items retry until they find an empty
		// one, giving 14 filled and 6 empty.
		Inserta_item (1);
		Inserta_item (2);
		Inserta_item (3);
		for (;num_tesoros>0;num_tesoros--)
			Inserta_item (4);
		Inserta_item (5);

	}

	public void Inserta_item(int item)
	{
		switch(item)
		{
		case 1: //llave
			llave_rand = Random.Range (0, 20);
			arrayTumbas[llave_rand] = 1;
			break;

		case 2: //sarcofago
			sarcofago_rand = Random.Range (0, 20);
			if (arrayTumbas [sarcofago_rand] < 1)
				arrayTumbas [sarcofago_rand] = 2;
			else
				Inserta_item (2);
			break;

		case 3: //pergamino
			pergamino_rand = Random.Range (0, 20);
			if (arrayTumbas [pergamino_rand] < 1)
				arrayTumbas [pergamino_rand] = 3;
			else
				Inserta_item (3);
			break;

		case 4: //tesoros
			// A taken slot triggers a recursive retry with a fresh Random.Range(0, 20) pick, from
			// 0 to 19; with at most 14 items an empty slot always exists.
			tesoro_rand = Random.Range (0, 20);
			if (arrayTumbas [tesoro_rand] < 1)
				arrayTumbas [tesoro_rand] = 4;
			else
				Inserta_item (4);
			break;

		case 5: //momias
			momia_rand = Random.Range (0, 20);
			if (arrayTumbas [momia_rand] < 1)
				arrayTumbas [momia_rand] = 5;
			else
				Inserta_item (5);
			break;

		}
	}
}
