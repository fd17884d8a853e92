/*
 * Publishes the position and rotation of this platform's spawn trigger to StaticVariables as the
 * place for the next platform.
 */
using UnityEngine;

public class PlatformInformation : MonoBehaviour {

	public GameObject spawnTrigger;

	public void SetNextPosition(){
		StaticVariables.nextPlatformPosition = spawnTrigger.transform.position;
		StaticVariables.nextPlatformRotation = spawnTrigger.transform.rotation;
	}

}
