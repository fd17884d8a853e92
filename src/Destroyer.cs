/*
 * Trigger volume that deactivates any overlapping object with one of six tags: platforms, three
 * kinds of obstacle, standalone coin holders and power-ups. Because OnTriggerStay runs on every
 * physics step during an overlap, objects already inside the volume are also caught.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
    void OnTriggerStay(Collider col) {
        if (col.CompareTag("Platform") || col.CompareTag("ObstaclesIndestructible") || col.CompareTag("ObstaclesDestructibleMissile") || col.CompareTag("ObstaclesDestructibleBullet") || col.CompareTag("CoinHolderStandalone") || col.CompareTag("PowerUp")) {
            col.gameObject.SetActive(false);
        }
    }
}
