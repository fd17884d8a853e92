/*
 * Each time the group is enabled, it gives every ObstaclesTrigger below it one
 * ObstacleTriggerEnum, mapped from the group's own category. The child list is collected only
 * once, in Awake, so triggers added later are not updated.
 */
using UnityEngine;

public class ObstaclesTriggerGroup : MonoBehaviour {

	public ObstacleTriggerParentEnum obstacleTriggerParentEnum;
	public ObstaclesTrigger[] childObstaclesTriggers;
	
	// Use this for initialization
	void Awake () {
		childObstaclesTriggers = GetComponentsInChildren<ObstaclesTrigger>();
	}

	void OnEnable(){
		SetChildrenEnum();
	}

	void SetChildrenEnum(){
		switch(obstacleTriggerParentEnum){
			case ObstacleTriggerParentEnum.ChildrenFullBlock:
			case ObstacleTriggerParentEnum.ChildrenMax3LaneBlocker:
			case ObstacleTriggerParentEnum.ChildrenMax2LaneBlocker: SetChildrenTriggerStatic();break;
			// A random group first tries the two-lane chance, then the three-lane chance, and
			// otherwise becomes a full block. The result overwrites the field, so later enables
			// reuse this choice and do not roll again.
			case ObstacleTriggerParentEnum.ChildrenRandom:
				if (StaticMethods.GetChance(StaticVariables.chancePlatformMax2Lane)){
					obstacleTriggerParentEnum = ObstacleTriggerParentEnum.ChildrenMax2LaneBlocker;
				} else if (StaticMethods.GetChance(StaticVariables.chancePlatformMax3Lane)){
					obstacleTriggerParentEnum = ObstacleTriggerParentEnum.ChildrenMax3LaneBlocker;
				} else {
					obstacleTriggerParentEnum = ObstacleTriggerParentEnum.ChildrenFullBlock;
				}
				SetChildrenTriggerStatic();
				break;
			// Moving groups skip the static mapping and give every child the car-and-monster mode.
			case ObstacleTriggerParentEnum.ChildrenMovingObstacle: SetChildEnum(ObstacleTriggerEnum.CarAndMonsterObstacle); break;
		}
	}
	
	/// <summary>
	/// Only the three static categories map to a child mode here. Any other value leaves the
	/// children unchanged.
	/// </summary>
	void SetChildrenTriggerStatic(){
		switch(obstacleTriggerParentEnum){
			case ObstacleTriggerParentEnum.ChildrenFullBlock: SetChildEnum(ObstacleTriggerEnum.FullBlockAllLane); break;
			case ObstacleTriggerParentEnum.ChildrenMax3LaneBlocker: SetChildEnum(ObstacleTriggerEnum.Max3LaneBlocker); break;
			case ObstacleTriggerParentEnum.ChildrenMax2LaneBlocker: SetChildEnum(ObstacleTriggerEnum.Max2LaneBlocker); break;
		}
	}
	
	void SetChildEnum(ObstacleTriggerEnum obstacleTriggerEnum){
		foreach (ObstaclesTrigger obsTrig in childObstaclesTriggers){
			obsTrig.obstacleTriggerEnum = obstacleTriggerEnum;
		}
	}
}
