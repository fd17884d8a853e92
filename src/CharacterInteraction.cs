/*
 * Reacts to the character's trigger contacts: death zones, zones that switch shooting on and off,
 * and a trigger that spawns the next platform. It also runs timed power-ups: magnet, invisibility,
 * booster and homing missile. State that other scripts read goes through StaticVariables, while
 * the local immortal flag decides whether Die has any effect. Power-up coroutines are started by
 * name, so a repeated pickup can stop and restart them and reset the timer. Invisibility and
 * booster both end through BlinkInvisibility, which restores the material, the layer and
 * mortality.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterInteraction : MonoBehaviour {

	#region Public Variables

	[Header("References")]
	public GameObject characterModel;
	public GameObject characterMagnetArea;
	public GameObject characterHomingMissileArea;
	public ParticleSystem[] characterMagnetParticles;
	public Material normalMaterial;
	public Material invisibleMaterial;
	public ParticleSystem coinParticle;
	public Animator charAnimator;
	public GameObject boosterParticle;

	#endregion

	#region Private Variables

	/// <summary>
	/// Latch so one NextSpawn trigger spawns only one platform while the character stays inside it.
	/// Leaving the trigger clears it.
	/// </summary>
	bool entered;
	/// <summary>
	/// Set by invisibility and booster. While it is true, Die does nothing.
	/// </summary>
	bool immortal;
	/// <summary>
	/// Lets the booster skip its own blink while invisibility is running, because that blink will
	/// restore the state.
	/// </summary>
	bool invisibleByPowerup;

	CharacterMovement charMovementScript;
	CharacterShooting charShootingScript;

	#endregion

	void Awake () {
		charMovementScript = GetComponent<CharacterMovement> ();
		charShootingScript = GetComponent<CharacterShooting> ();

		// The particles are stopped up front so they play only while the magnet is active.
		foreach (ParticleSystem p in characterMagnetParticles) {
			p.Stop ();
		}
	}

	void Start () {
		// Shooting and both areas start off and are turned on only by zones or power-ups.
		charShootingScript.enabled = false;
		characterMagnetArea.SetActive (false);
		characterHomingMissileArea.SetActive (false);
	}

	void OnTriggerEnter (Collider col) {
		// The alive check keeps a later death-zone contact from running Die again.
		if (col.CompareTag ("DeathZone") && StaticVariables.alive) {
			Die ();
		}

		if (col.CompareTag ("ShootActivation")) {
			StartShooting ();
		}
		if (col.CompareTag ("ShootDeactivation")) {
			PauseShooting ();
		}
	}

	void OnTriggerStay (Collider col) {
		if (col.CompareTag ("NextSpawn") && !entered) {
			entered = true;
			SpawnPlatform.instance.SpawnNextPlatform ();
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.CompareTag ("NextSpawn")) {
			entered = false;
		}
	}

	public void CoinParticle () {
		coinParticle.Play ();
	}

	public void DisableMovement () {
		charAnimator.SetBool ("Idle", true);
	}

	public void EnableMovement () {
		charAnimator.SetBool ("Idle", false);
	}

	public void StartShooting () {
		charShootingScript.EnableShoot ();
		StaticVariables.inShooting = true;
		charAnimator.SetBool ("Shooting", true);
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.LaserGun, true);
	}

	public void PauseShooting () {
		charShootingScript.DisableShoot ();
		StaticVariables.inShooting = false;
		charAnimator.SetBool ("Shooting", false);
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.LaserGun, false);
	}

	public void EnableMagnet () {
		// Stopping by name first restarts the magnet timer on a repeat pickup instead of running
		// two copies. Only coroutines started by name can be stopped this way.
		StopCoroutine ("UseMagnet");
		StartCoroutine ("UseMagnet");
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Aura, true);
	}

	IEnumerator UseMagnet () {
		characterMagnetArea.SetActive (true);
		foreach (ParticleSystem particle in characterMagnetParticles) {
			particle.Play ();
			particle.GetComponent<Renderer> ().enabled = true;
		}
		yield return new WaitForSeconds (StaticVariables.magnetTime);
		foreach (ParticleSystem particle in characterMagnetParticles) {
			particle.Stop ();
			particle.GetComponent<Renderer> ().enabled = false;
		}
		characterMagnetArea.SetActive (false);
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Aura, false);
	}

	public void EnableInvisibility () {
		StopCoroutine ("BecomeInvisible");
		StopCoroutine ("BlinkInvisibility");
		StartCoroutine ("BecomeInvisible");
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Aura, true);
	}

	IEnumerator BecomeInvisible () {
		immortal = true;
		invisibleByPowerup = true;
		characterModel.GetComponent<Renderer> ().material = invisibleMaterial;
		gameObject.layer = StaticVariables.invisibleLayer;
		yield return new WaitForSeconds (StaticVariables.invisibilityTime);
		// Total protection lasts invisibilityTime plus the warning blink that follows.
		StartCoroutine ("BlinkInvisibility");
	}

	IEnumerator BlinkInvisibility () {
		immortal = true;
		float time = 0f;
		bool changeMat = true;
		// The loop alternates materials, starting with the normal one. For example, warning time 2
		// and interval 0.25 give 8 swaps. The model always ends on the normal material below.
		while (time < StaticVariables.expiredWarningTime) {
			time += StaticVariables.blinkIntervalTime;
			if (changeMat) {
				characterModel.GetComponent<Renderer> ().material = normalMaterial;
			} else {
				characterModel.GetComponent<Renderer> ().material = invisibleMaterial;
			}
			changeMat = !changeMat;
			yield return new WaitForSeconds (StaticVariables.blinkIntervalTime);
		}
		characterModel.GetComponent<Renderer> ().material = normalMaterial;
		gameObject.layer = StaticVariables.defaultLayer;
		immortal = false;
		invisibleByPowerup = false;
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Aura, false);
	}

	public void ActivateBooster () {
		StartCoroutine (Booster ());
		PauseShooting ();
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Booster, true);
	}

	IEnumerator Booster () {
		SetAnimator (AnimationStateEnum.Hovering, true);
		boosterParticle.SetActive (true);
		charMovementScript.StartNewAscending ();
		immortal = true;
		yield return new WaitForSeconds (StaticVariables.boosterTime);
		// If invisibility is active, its own blink resets immortality later. Starting a second
		// blink would end protection early.
		if (!invisibleByPowerup) {
			StartCoroutine ("BlinkInvisibility");
		}
		// After this wait, the booster restores walking speed and clears the hover state and
		// particles.
		yield return new WaitForSeconds (StaticVariables.flyingWarningTime);
		StaticVariables.flying = false;
		StaticVariables.characterSpeed = StaticVariables.characterWalkingSpeed;
		AudioManager.instance.PlayLoop2DSFX (LoopSFX2DEnum.Booster, false);
		SetAnimator (AnimationStateEnum.Hovering, false);
		boosterParticle.SetActive (false);
		yield return new WaitForSeconds (StaticVariables.descendingTime);
	}

	public void ShootHomingMissile () {
		StartCoroutine ("ActivateHomingMissileArea");
	}

	IEnumerator ActivateHomingMissileArea () {
		characterHomingMissileArea.SetActive (true);
		// The area stays active for one frame; its OnEnable performs the scan. Deactivating it
		// again allows the next call to trigger OnEnable once more.
		yield return null;
		characterHomingMissileArea.SetActive (false);
	}

	public void Die () {
		// An immortal character ignores death entirely, and alive stays true, so a later contact
		// can still kill it.
		if (!immortal) {
			charShootingScript.enabled = false;
			StaticVariables.alive = false;
			PauseShooting ();
			UIManager.instance.ShowDeadScreen ();
			LevelMaster.instance.GameFinish ();
			charAnimator.SetBool ("Dying", true);
			CameraManager.instance.TransitionCamera (CameraEnum.Main, CameraEnum.Dead);
			AudioManager.instance.Play2DSFXDelay (0.5f, SFX2DEnum.Fail, 1f, 0.7f);
		}
	}

	public void SetAnimator (AnimationStateEnum animState, bool value) {
		// Setting any state to true first clears jump, slide and hover so only one flag is on.
		// False clears only the named state.
		if (value) {
			charAnimator.SetBool ("Jumping", false);
			charAnimator.SetBool ("Sliding", false);
			charAnimator.SetBool ("Hovering", false);
		}
		if (animState == AnimationStateEnum.Hovering) {
			charAnimator.SetBool ("Hovering", value);
		}
	}

}
