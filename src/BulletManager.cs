using UnityEngine;
using System.Collections.Generic;

public class BulletManager : MonoBehaviour
{
	public static BulletManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<BulletManager>();
			}
			return _instance;
		}
	}
	private static BulletManager _instance;

	public GameObject bulletPrefab;
	List<GameObject> allBullets = new List<GameObject>();
	// One bullet leaves every 0.1 s and lives up to 4 s, so about 40 can be out at once.
	int totalPooled = 40;

	#region Pooling
	void Awake()
	{
		for (int i=0;i<totalPooled;i++)
		{
			GameObject clone = Instantiate(bulletPrefab);
			clone.SetActive(false);
			allBullets.Add(clone);
		}
	}

	/// <summary>
	/// Returns the first inactive bullet, or grows the pool by one inactive clone. The caller
	/// places and activates it.
	/// </summary>
	public GameObject GetBullet()
	{
		for (int i=0;i<allBullets.Count;i++)
		{
			if (!allBullets[i].activeInHierarchy)
			{
				return allBullets[i];
			}
		}

		GameObject clone = Instantiate(bulletPrefab);
		clone.SetActive(false);
		allBullets.Add(clone);
		return clone;
	}
	#endregion
}
