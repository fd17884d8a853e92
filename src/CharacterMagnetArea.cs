/*
 * Starts each coin inside the magnet trigger moving toward the character, once.
 */
using UnityEngine;

public class CharacterMagnetArea : MonoBehaviour {

	void OnTriggerStay (Collider col) {
		if (col.CompareTag ("Coin")) {
			Coin co = col.GetComponent<Coin> ();
			if (!co.moving) {
				co.MoveToCharacter ();
			}
		}
	}

}
