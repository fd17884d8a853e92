using UnityEngine;
using System.Collections.Generic;

public class HomingMissileManager : MonoBehaviour
{
	public static HomingMissileManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<HomingMissileManager>();
			}
			return _instance;
		}
	}
	private static HomingMissileManager _instance;

	#region Public Variables
	public GameObject missilePrefab;
	/// <summary>
	/// The runner; every missile starts from here.
	/// </summary>
	public GameObject launchPoint;
	#endregion

	#region Private Variables
	List<GameObject> allMissiles = new List<GameObject>();
	int totalPooled = 5;
	#endregion

	void Awake()
	{
		for (int i=0;i<totalPooled;i++)
		{
			GameObject clone = Instantiate(missilePrefab);
			clone.SetActive(false);
			allMissiles.Add(clone);
		}
	}

	#region Launch
	/// <summary>
	/// One missile per target. The rocket sound plays once per salvo, and not for an empty one.
	/// </summary>
	public void SendMissiles(List<ObstacleDestructibleMissile> targets)
	{
		if (targets.Count > 0)
		{
			AudioManager.instance.Play2DSFX(SFX2DEnum.Rocket, 1, .7f);
		}

		foreach (ObstacleDestructibleMissile target in targets)
		{
			GameObject missile = RetrieveMissile();
			Vector3 launchPosition = launchPoint.transform.position;
			missile.transform.position = launchPosition;
			// Active first: the flight runs as a coroutine on the missile.
			missile.SetActive(true);
			missile.GetComponent<Missile>().MoveToTarget(launchPosition, target.gameObject);
		}
	}
	#endregion

	#region Pooling
	/// <summary>
	/// Returns the first inactive missile, or grows the pool by one inactive clone.
	/// </summary>
	private GameObject RetrieveMissile()
	{
		for (int i=0;i<allMissiles.Count;i++)
		{
			if (!allMissiles[i].activeInHierarchy)
			{
				return allMissiles[i];
			}
		}

		GameObject clone = Instantiate(missilePrefab);
		clone.SetActive(false);
		allMissiles.Add(clone);
		return clone;
	}
	#endregion
}
