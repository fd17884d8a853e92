/*
 * Plays the chosen 2D sound each time this object is enabled.
 */
using UnityEngine;

public class Play2DSFX : MonoBehaviour {
	public SFX2DEnum sfxEnum;

	void OnEnable(){
		AudioManager.instance.PlayMultiple2DSFX(sfxEnum, 1, 0.7f);
	}
}
