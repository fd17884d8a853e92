/*
 * When the player enters this trigger, it plays a pickup sound and applies the effect chosen by
 * powerUpEnum, through the player's CharacterInteraction or through StaticMethods. It then spawns
 * a collect particle at this spot and deactivates itself.
 */
using UnityEngine;

public class GetPowerUp : MonoBehaviour {

	public PowerUpEnum powerUpEnum;

	void OnTriggerEnter(Collider col){
		if (col.CompareTag("Player")){
			CharacterInteraction charInteract = col.GetComponent<CharacterInteraction>();
			AudioManager.instance.Play2DSFX(SFX2DEnum.PowerUpGet, 1, 0.7f);
			switch(powerUpEnum){
				case PowerUpEnum.Booster: charInteract.ActivateBooster(); ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.ObjectCollected); break;
				case PowerUpEnum.Invisibility: charInteract.EnableInvisibility(); ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.ObjectCollected); break;
				case PowerUpEnum.Magnet: charInteract.EnableMagnet(); ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.ObjectCollected); break;
				case PowerUpEnum.Missile: StaticMethods.GetMissile(); ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.ObjectCollected); break;
			}
			// This runs for any enum value, so a value with no case still plays the sound and
			// hides the object.
			gameObject.SetActive(false);
		}
	}
}
