/*
 * Pools power-up objects per prefab: Awake makes five inactive clones of each, and
 * GetRandomPowerUp returns a free clone of a randomly chosen prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpManager : MonoBehaviour {
	public static PowerUpManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PowerUpManager>();
			}
			return _instance;
		}
	}
	private static PowerUpManager _instance;
	
	public GameObject[] powerUpTypes;
	List<List<GameObject>> allPowerUps = new List<List<GameObject>>();
	int totalPooled = 5;
	
	void Awake()
	{
		for (int i=0;i<powerUpTypes.Length;i++)
		{
			List<GameObject> thisPowerUpList = new List<GameObject>();
			
			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(powerUpTypes[i]);
				clone.SetActive(false);
				thisPowerUpList.Add(clone);
			}
			
			allPowerUps.Add(thisPowerUpList);
		}
	}
	
	public GameObject GetRandomPowerUp()
	{
		int randomIndex = Random.Range(0,allPowerUps.Count);
		return RetrievePowerUp(randomIndex);
	}
	
	private GameObject RetrievePowerUp(int index)
	{
		for (int i=0;i<allPowerUps[index].Count;i++)
		{
			// The first inactive clone is returned still inactive; the caller must activate it or
			// the next call returns it again.
			if (!allPowerUps[index][i].activeInHierarchy)
			{
				return allPowerUps[index][i];
			}
		}
		
		// With every clone active, the pool grows by one clone, kept in the list for later reuse.
		GameObject clone = Instantiate(powerUpTypes[index]);
		allPowerUps[index].Add(clone);
		return clone;
	}
}
