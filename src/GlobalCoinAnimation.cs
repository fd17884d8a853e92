/*
 * Keeps one shared rotation that turns about its local Z axis on a fixed interval, so other
 * objects can copy it and spin in step.
 */
using UnityEngine;
using System.Collections;

public class GlobalCoinAnimation : MonoBehaviour {
	public static Quaternion coinQuaternion;

	float rotSpeed = 100;

	// Use this for initialization
	void Start () {
		coinQuaternion = Quaternion.Euler(new Vector3(-90,0,0));
		StartCoroutine(UpdateQuaternion());
	}
	
	IEnumerator UpdateQuaternion(){
		while (true){
			// The step angle is rotSpeed times the wait, so the spin stays near 100 degrees per
			// second whatever the interval.
			Quaternion addition = Quaternion.Euler(0, 0, rotSpeed * StaticVariables.updateEveryNSeconds);
			coinQuaternion *= addition;
			yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
		}
	}
}
