/*
 * When the player enters, calls the method named by methodToCall on notifiedScript, by string and
 * with no delay.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDetector : MonoBehaviour {
	public string methodToCall;
	public MonoBehaviour notifiedScript;

	void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
			notifiedScript.Invoke( methodToCall, 0 );	
		}		
	}
}
