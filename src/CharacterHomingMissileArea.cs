/*
 * Each time the area is enabled after Start, it collects destructible-missile obstacles inside the
 * homing radius that are not yet marked targeted. It marks them and passes the list to the missile
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterHomingMissileArea : MonoBehaviour {

	#region Private Variables

	List<ObstacleDestructibleMissile> obstacles = new List<ObstacleDestructibleMissile> ();

	bool hasRunStartMethod;

	#endregion

	void Start () {
		hasRunStartMethod = true;
	}

	void OnEnable () {
		// OnEnable runs before Start, so this skips the scan for an enable that happens during
		// scene load.
		if (!hasRunStartMethod) {
			return;
		}
		obstacles.Clear ();
		Collider[] cols = Physics.OverlapSphere (transform.position, StaticVariables.homingMissileRadius);
		foreach (Collider c in cols) {
			ObstacleDestructibleMissile ob = c.GetComponent<ObstacleDestructibleMissile> ();
			if (ob != null) {
				if (!ob.targeted) {
					obstacles.Add (ob);
					// While the flag stays set, later scans skip this obstacle, so one obstacle is
					// not handed over twice.
					ob.targeted = true;
				}
			}
		}
		// The same list instance is passed on each call and is cleared at the next enable.
		HomingMissileManager.instance.SendMissiles (obstacles);
	}

}
