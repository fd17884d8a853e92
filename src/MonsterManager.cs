using UnityEngine;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour
{
	public static MonsterManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MonsterManager>();
			}
			return _instance;
		}
	}
	private static MonsterManager _instance;

	public GameObject[] monsterTypes;
	List<List<GameObject>> allMonsters = new List<List<GameObject>>();
	int totalPooled = 5;

	public GameObject GetRandomMonster()
	{
		int randomIndex = Random.Range(0,allMonsters.Count);
		return RetrieveMonster(randomIndex);
	}

	#region Pooling
	/// <summary>
	/// totalPooled inactive clones per prefab, with lists indexed like monsterTypes.
	/// </summary>
	void Awake()
	{
		for (int i=0;i<monsterTypes.Length;i++)
		{
			List<GameObject> thisMonsterList = new List<GameObject>();

			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(monsterTypes[i]);
				clone.SetActive(false);
				thisMonsterList.Add(clone);
			}

			allMonsters.Add(thisMonsterList);
		}
	}

	/// <summary>
	/// Returns the first inactive monster of that type, or grows the list by one inactive clone.
	/// </summary>
	private GameObject RetrieveMonster(int index)
	{
		for (int i=0;i<allMonsters[index].Count;i++)
		{
			if (!allMonsters[index][i].activeInHierarchy)
			{
				return allMonsters[index][i];
			}
		}

		GameObject clone = Instantiate(monsterTypes[index]);
		clone.SetActive(false);
		allMonsters[index].Add(clone);
		return clone;
	}
	#endregion
}
