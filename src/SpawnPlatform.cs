using UnityEngine;
using System.Collections.Generic;

public class SpawnPlatform : MonoBehaviour
{
	public static SpawnPlatform instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SpawnPlatform>();
			}
			return _instance;
		}
	}
	private static SpawnPlatform _instance;

	#region Public Variables
	public GameObject firstPlatform;
	public GameObject[] straightPlatforms;
	public GameObject[] movingObstaclePlatforms;
	public GameObject[] leftTurnPlatforms;
	public GameObject[] rightTurnPlatforms;
	#endregion

	#region Private Variables
	List<List<GameObject>> allStraightPlatforms = new List<List<GameObject>>();
	List<List<GameObject>> allMovingObstaclePlatforms = new List<List<GameObject>>();
	List<List<GameObject>> allLeftTurnPlatforms = new List<List<GameObject>>();
	List<List<GameObject>> allRightTurnPlatforms = new List<List<GameObject>>();
	int totalPooled = 5;
	int totalStaticPlatformAfterMoving = 0;
	#endregion

	void Awake()
	{
		FillPool(allStraightPlatforms, straightPlatforms);
		FillPool(allMovingObstaclePlatforms, movingObstaclePlatforms);
		FillPool(allLeftTurnPlatforms, leftTurnPlatforms);
		FillPool(allRightTurnPlatforms, rightTurnPlatforms);

		// The counter is static and outlives a scene reload, so each run starts counting anew.
		StaticVariables.totalStraightPlatformAfterTurn = 0;
	}

	/// <summary>
	/// The first platform is already in the scene. It publishes its attach point, and the next
	/// platform is joined to it.
	/// </summary>
	void Start()
	{
		firstPlatform.GetComponent<PlatformInformation>().SetNextPosition();
		SpawnNextPlatform();
	}

	#region Spawn
	/// <summary>
	/// A turn needs minStraightPlatformsBetweenTurn straights since the last turn, and a
	/// moving-obstacle platform needs minStraightStaticForDynamicPlatform static straights since the
	/// last one. Both kinds of straight count toward the next turn.
	/// </summary>
	public void SpawnNextPlatform()
	{
		GameObject platform;

		if (StaticVariables.totalStraightPlatformAfterTurn >= StaticVariables.minStraightPlatformsBetweenTurn && StaticMethods.GetChance(StaticVariables.chanceTurnPlatform))
		{
			StaticVariables.totalStraightPlatformAfterTurn = 0;
			if (Random.Range(0,2) == 0)
			{
				platform = Retrieve(allLeftTurnPlatforms, leftTurnPlatforms, Random.Range(0,allLeftTurnPlatforms.Count));
			}
			else
			{
				platform = Retrieve(allRightTurnPlatforms, rightTurnPlatforms, Random.Range(0,allRightTurnPlatforms.Count));
			}
		}
		else
		{
			StaticVariables.totalStraightPlatformAfterTurn++;
			if (totalStaticPlatformAfterMoving >= StaticVariables.minStraightStaticForDynamicPlatform && StaticMethods.GetChance(StaticVariables.chanceMovingObstaclesPlatform))
			{
				totalStaticPlatformAfterMoving = 0;
				platform = Retrieve(allMovingObstaclePlatforms, movingObstaclePlatforms, Random.Range(0,allMovingObstaclePlatforms.Count));
			}
			else
			{
				totalStaticPlatformAfterMoving++;
				platform = Retrieve(allStraightPlatforms, straightPlatforms, Random.Range(0,allStraightPlatforms.Count));
			}
		}

		platform.transform.position = StaticVariables.nextPlatformPosition;
		platform.transform.rotation = StaticVariables.nextPlatformRotation;
		platform.SetActive(true);
		platform.GetComponent<PlatformInformation>().SetNextPosition();

		// Airborne coins come only from here, on platforms spawned while the runner is in the air.
		if (StaticVariables.flying || StaticVariables.ascending)
		{
			platform.GetComponentInChildren<FlyingCoinTrigger>().SpawnRandomCoin();
		}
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
			List<GameObject> thisPlatformList = new List<GameObject>();

			for (int j=0;j<totalPooled;j++)
			{
				GameObject clone = Instantiate(prefabs[i]);
				clone.SetActive(false);
				thisPlatformList.Add(clone);
			}

			pool.Add(thisPlatformList);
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
