/*
 * Replays the attached Animation's default clip whenever the object is enabled.
 */
using UnityEngine;

public class PlayAnimationOnEnable : MonoBehaviour {

	void OnEnable(){
		GetComponent<Animation>().Play();
	}

}
