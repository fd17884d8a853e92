/*
 * Copies the shared coin rotation onto this object when it is enabled, then again on every
 * interval while it stays active, so all such objects spin together.
 */
using UnityEngine;
using System.Collections;

public class RotateGlobally : MonoBehaviour {	

	void OnEnable(){
		transform.rotation = GlobalCoinAnimation.coinQuaternion;
		StartCoroutine(Rotating());
	}
	
	IEnumerator Rotating(){
		while (isActiveAndEnabled){
			transform.rotation = GlobalCoinAnimation.coinQuaternion;
			yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
		}
	}
}
