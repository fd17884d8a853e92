/*
 * Moves a bullet forward in fixed time steps and deactivates it when it touches an obstacle. Each
 * time the object is enabled, movement restarts and the trail is cleared so no streak is drawn
 * from its previous position. Awake stores the configured trail time before any reset sets it to
 * zero.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour {

	#region Public Variables

	public TrailRenderer trailRenderer;

	#endregion

	#region Private Variables

	float trailTime;

	#endregion

	void OnEnable () {
		StartCoroutine (ResetTrail ());
		StartCoroutine (Moving ());
	}

	void Awake () {
		trailTime = trailRenderer.time;
	}

	IEnumerator Moving () {
		while (true) {
			// The distance per step is speed times interval, so the rate stays speed units per
			// second. For example, speed 20 and interval 0.05 move the bullet 1 unit per step.
			transform.Translate (Vector3.forward * StaticVariables.bulletSpeed * StaticVariables.updateEveryNSeconds);
			yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
		}
	}

	IEnumerator ResetTrail () {
		trailRenderer.enabled = false;
		trailRenderer.time = 0f;
		// The trail is hidden with zero time for one frame so its old points expire before the
		// stored length is restored.
		yield return new WaitForEndOfFrame ();
		trailRenderer.time = trailTime;
		trailRenderer.enabled = true;
	}

	void OnTriggerEnter (Collider col) {
		if (col.CompareTag ("ObstaclesIndestructible") || col.CompareTag ("ObstaclesDestructibleMissile")) {
			gameObject.SetActive (false);
		}
	}

}
