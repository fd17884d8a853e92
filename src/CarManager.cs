/*
 * Pools car objects per prefab: Awake makes five inactive clones of each, and GetRandomCar picks a
 * prefab at random and returns a free clone from its pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarManager : MonoBehaviour
{
	public static CarManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<CarManager>();
			}
			return _instance;
		}
	}
	private static CarManager _instance;
	
	public GameObject[] carsType;
	List<List<GameObject>> allCars = new List<List<GameObject>>();
	int totalPooled = 5;

	void Awake()
	{
		for (int i=0;i<carsType.Length;i++)
		{
			List<GameObject> thisCarList = new List<GameObject>();
			
			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(carsType[i]);
				clone.SetActive(false);
				thisCarList.Add(clone);
			}
			
			allCars.Add(thisCarList);
		}
	}
	
	public GameObject GetRandomCar()
	{
		// Integer Range excludes the maximum, so each prefab index is equally likely.
		int randomIndex = Random.Range(0,allCars.Count);
		return RetrieveCar(randomIndex);
	}
	
	private GameObject RetrieveCar(int index)
	{
		for (int i=0;i<allCars[index].Count;i++)
		{
			// Returns the clone without activating it; until the caller activates it, later calls
			// return it again.
			if (!allCars[index][i].activeInHierarchy)
			{
				return allCars[index][i];
			}
		}
		
		GameObject clone = Instantiate(carsType[index]);
		allCars[index].Add(clone);
		return clone;
	}
}
