/*
 * Spawns at most one power-up, in one of three lane positions. It does this on Start and again on
 * each later re-enable.
 */
using UnityEngine;

public class PowerUpTrigger : MonoBehaviour {

	public GameObject leftPosition, middlePosition, rightPosition;

	/// <summary>
	/// The first OnEnable runs before Start, so this flag stops that first enable from spawning a
	/// second power-up.
	/// </summary>
	bool hasRunStartMethod;
	void OnEnable(){
		if (hasRunStartMethod){
			SpawnPowerUp();
		}
	}
	
	// Use this for initialization
	void Start () {
		SpawnPowerUp();
		hasRunStartMethod = true;
	}

	void SpawnPowerUp(){
		// Lanes are tried left to right and the first successful roll wins, so the left lane gets
		// the most chances.
		for (int j = 0;j<StaticVariables.totalColumn;j++){
			if (StaticMethods.GetChance(StaticVariables.chanceSpawnPowerUp)){
				GameObject powerUp = PowerUpManager.instance.GetRandomPowerUp();
				PlaceObject(powerUp,j);
				return;
			}
		}
	}

	/// <summary>
	/// An index above 2 matches no case, so the fetched power-up is neither moved nor activated.
	/// </summary>
	void PlaceObject(GameObject powerUp, int index){
		switch(index){
			case 0: powerUp.transform.position = leftPosition.transform.position; powerUp.SetActive(true);break;
			case 1: powerUp.transform.position = middlePosition.transform.position; powerUp.SetActive(true); break;
			case 2: powerUp.transform.position = rightPosition.transform.position; powerUp.SetActive(true); break;
		}
	}
}
