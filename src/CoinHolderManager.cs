/*
 * Keeps a reusable set of coin-holder objects for each prefab, so none are created during play
 * unless a list runs dry. Awake makes five inactive clones of each entry in coinHolderTypes and
 * stores them in one inner list per prefab, at the same index. So coinHolderTypes must be set
 * before Awake, and every getter needs Awake to have run. A getter returns the first inactive
 * clone of the chosen prefab, or adds a new inactive clone to that list. A clone is free again
 * only after something deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinHolderManager : MonoBehaviour
{
	public static CoinHolderManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<CoinHolderManager>();
			}
			return _instance;
		}
	}
	private static CoinHolderManager _instance;

	/// <summary>
	/// In CoinHolderEnum order, so an enum value cast to int is a prefab index.
	/// </summary>
	public GameObject[] coinHolderTypes;
	List<List<GameObject>> allCoinHolders = new List<List<GameObject>>();
	int totalPooled = 5;

	#region Pooling
	void Awake()
	{
		for (int i=0;i<coinHolderTypes.Length;i++)
		{
			List<GameObject> thisCoinHolderList = new List<GameObject>();

			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(coinHolderTypes[i]);
				clone.SetActive(false);
				thisCoinHolderList.Add(clone);
			}

			allCoinHolders.Add(thisCoinHolderList);
		}
	}

	/// <summary>
	/// Returns the first inactive holder of that type, or grows the list by one inactive clone.
	/// </summary>
	private GameObject RetrieveCoinHolder(int index)
	{
		for (int i=0;i<allCoinHolders[index].Count;i++)
		{
			if (!allCoinHolders[index][i].activeInHierarchy)
			{
				return allCoinHolders[index][i];
			}
		}

		GameObject clone = Instantiate(coinHolderTypes[index]);
		clone.SetActive(false);
		allCoinHolders[index].Add(clone);
		return clone;
	}
	#endregion

	#region Get Coin Holders
	public GameObject GetRandomCoinHolder()
	{
		// Random.Range leaves out its int max, so with three prefabs this picks 0, 1 or 2. With no
		// prefabs it gives 0, and the list lookup throws.
		int randomIndex = Random.Range(0,allCoinHolders.Count);
		return RetrieveCoinHolder(randomIndex);
	}

	public GameObject GetCoinHolderByEnum(CoinHolderEnum coinHolderEnum)
	{
		return RetrieveCoinHolder((int)coinHolderEnum);
	}

	public void PlaceRandomCoinHolder(Vector3 position, Quaternion rotation)
	{
		GameObject coinHolder = GetRandomCoinHolder();
		coinHolder.transform.position = position;
		coinHolder.transform.rotation = rotation;
		coinHolder.SetActive(true);
	}
	#endregion
}
