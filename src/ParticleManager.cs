/*
 * Pools particle systems per prefab so effects can be replayed at a position. Awake makes two
 * stopped copies of each type; SummonParticle maps the enum to a pool index, takes a finished or
 * new system, moves it and plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour {
	public static ParticleManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ParticleManager>();
			}
			return _instance;
		}
	}
	private static ParticleManager _instance;

	public ParticleSystem[] particleTypes;
	int pooledAmount = 2;
	List<List<ParticleSystem>> collectionOfLists = new List<List<ParticleSystem>>();
	
	void Awake() {
		for (int i=0;i<particleTypes.Length;i++)
		{
			List<ParticleSystem> thisPSList = new List<ParticleSystem>();

			for (int j=0;j<pooledAmount;j++)
			{
				ParticleSystem newPS = Instantiate(particleTypes[i]);
				newPS.Stop ();
				thisPSList.Add(newPS);
			}

			collectionOfLists.Add(thisPSList);
		}
	}

	public void SummonParticle(Vector3 position, ParticleEnum particleType)
	{
		ParticleSystem ps = GetParticle((int)particleType);
		if (ps == null) {
			return;
		}
		ps.transform.position = position;
		ps.Play ();
	}

	private ParticleSystem GetParticle(int whatList)
	{
		// An enum value past the last pool yields null, and SummonParticle then does nothing.
		if (whatList > collectionOfLists.Count-1) {
			return null;
		}
		for (int i=0;i<collectionOfLists[whatList].Count;i++)
		{
			// IsAlive is false once a system has stopped and its particles are gone, so that copy
			// can be reused.
			if (!collectionOfLists[whatList][i].IsAlive())
			{
				return collectionOfLists[whatList][i];
			}
		}
		
		ParticleSystem newPS = Instantiate (particleTypes [whatList]);
		newPS.Stop ();
		collectionOfLists [whatList].Add (newPS);
		return newPS;
	}

}
