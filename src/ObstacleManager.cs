/*
 * Pools obstacle objects in three groups: multi-lane, full and half blockers. Each group has one
 * list of five inactive clones per prefab, built in Awake from the matching prefab array. The
 * shared Retrieve returns the first inactive clone of one prefab, or grows that list when every
 * clone is in use. The clone comes back still inactive, so the caller places and activates it. A
 * clone is reused only after something deactivates it. GetRandomObstacle draws from full and half
 * blockers together and never returns a multi-lane blocker.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour
{
	public static ObstacleManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ObstacleManager>();
			}
			return _instance;
		}
	}
	private static ObstacleManager _instance;

	#region Public Variables
	public GameObject[] multiLaneBlockers;
	public GameObject[] fullBlockers;
	public GameObject[] halfBlockers;
	#endregion

	#region Private Variables
	List<List<GameObject>> allMultiLaneBlockers = new List<List<GameObject>>();
	List<List<GameObject>> allFullBlockers = new List<List<GameObject>>();
	List<List<GameObject>> allHalfBlockers = new List<List<GameObject>>();
	int totalPooled = 5;
	#endregion

	void Awake()
	{
		FillPool(allMultiLaneBlockers, multiLaneBlockers);
		FillPool(allFullBlockers, fullBlockers);
		FillPool(allHalfBlockers, halfBlockers);
	}

	#region Get Obstacles
	public GameObject GetRandomMultiLaneBlocker()
	{
		// Random.Range leaves out the int max, so each prefab in the group has an equal chance. An
		// empty group gives 0, and the list lookup throws.
		return Retrieve(allMultiLaneBlockers, multiLaneBlockers, Random.Range(0,allMultiLaneBlockers.Count));
	}

	public GameObject GetRandomFullBlocker()
	{
		return Retrieve(allFullBlockers, fullBlockers, Random.Range(0,allFullBlockers.Count));
	}

	public GameObject GetRandomHalfBlocker()
	{
		return Retrieve(allHalfBlockers, halfBlockers, Random.Range(0,allHalfBlockers.Count));
	}

	/// <summary>
	/// Every full and half blocker prefab is equally likely: indexes past the full blockers pick a
	/// half blocker.
	/// </summary>
	public GameObject GetRandomObstacle()
	{
		// Example: 3 full and 2 half blockers give an index from 0 to 4. Index 1 maps to full
		// blocker 1, and index 4 maps to half blocker 4 - 3 = 1.
		int randomIndex = Random.Range(0,allFullBlockers.Count + allHalfBlockers.Count);
		if (randomIndex < allFullBlockers.Count)
		{
			return Retrieve(allFullBlockers, fullBlockers, randomIndex);
		}
		return Retrieve(allHalfBlockers, halfBlockers, randomIndex - allFullBlockers.Count);
	}
	#endregion

	#region Pooling
	/// <summary>
	/// Adds totalPooled inactive clones per prefab, one list per prefab index.
	/// </summary>
	private void FillPool(List<List<GameObject>> pool, GameObject[] prefabs)
	{
		for (int i=0;i<prefabs.Length;i++)
		{
			List<GameObject> thisObstacleList = new List<GameObject>();

			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(prefabs[i]);
				clone.SetActive(false);
				thisObstacleList.Add(clone);
			}

			pool.Add(thisObstacleList);
		}
	}

	/// <summary>
	/// Returns the first inactive clone of prefabs[index], or grows that list by one inactive clone.
	/// </summary>
	private GameObject Retrieve(List<List<GameObject>> pool, GameObject[] prefabs, int index)
	{
		for (int i=0;i<pool[index].Count;i++)
		{
			if (!pool[index][i].activeInHierarchy)
			{
				return pool[index][i];
			}
		}

		GameObject clone = Instantiate(prefabs[index]);
		clone.SetActive(false);
		pool[index].Add(clone);
		return clone;
	}
	#endregion
}
