/*
 * Trigger volume that calls Die on the player's CharacterInteraction on entry. Entries are ignored
 * once StaticVariables.alive is false.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour {
    CharacterInteraction charInterScript;
    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Player") && StaticVariables.alive) {
            charInterScript = col.GetComponent<CharacterInteraction>();
            charInterScript.Die();
        }
    }
}
