/*
 * Fills a row of lanes with obstacles, cars, monsters or coin holders taken from the managers,
 * following obstacleTriggerEnum. CheckTriggerEnum picks one of four spawn patterns, so a reused
 * trigger spawns a fresh row each time it is enabled. Each pattern loops over column indices and
 * passes chosen objects to PlaceObject. PlaceObject puts each object at the left, middle or right
 * anchor with a random offset along the lane, using this trigger's rotation.
 */
using UnityEngine;


public class ObstaclesTrigger : MonoBehaviour{
 
    public ObstacleTriggerEnum obstacleTriggerEnum;
    #region Public variables
    public GameObject leftPosition;
    public GameObject middlePosition;
    public GameObject rightPosition;
    #endregion

    #region Private variables
    Vector3 targetPosition;
    #endregion

    /// <summary>
    /// OnEnable runs before Start on the first activation. Without this flag, that first row would
    /// be spawned twice; after Start, only OnEnable spawns.
    /// </summary>
    bool hasRunStartMethod;

    #region MonoBehaviour
    void Start() {
        CheckTriggerEnum();
        hasRunStartMethod = true;
    }

    void OnEnable() {
        if (hasRunStartMethod) {
            CheckTriggerEnum();
        }
    }
    #endregion


    void CheckTriggerEnum() {
        if (obstacleTriggerEnum == ObstacleTriggerEnum.CarAndMonsterObstacle) {
            SummonCarMonster();
        }
        // A full-block row is either one multi-lane blocker, by chance, or a row in which every
        // column gets an obstacle.
        if (obstacleTriggerEnum == ObstacleTriggerEnum.FullBlockAllLane) {
            if (StaticMethods.GetChance(StaticVariables.chanceSummonMultiLane)) {
                SummonMultipleLanesBlocker();
            }
            else {
                SummonAllLane(true);
            }
        }
        if (obstacleTriggerEnum == ObstacleTriggerEnum.Max3LaneBlocker) {
            SummonAllLane(false);
        }
        if (obstacleTriggerEnum == ObstacleTriggerEnum.Max2LaneBlocker) {
            SummonTwoLane();
        }
    }


    #region Obstacle spawn methods
    /// <summary>
    /// The multi-lane blocker is placed once, at the middle anchor (index 1).
    /// </summary>
    void SummonMultipleLanesBlocker() {
        GameObject randomMultiLaneblocker = ObstacleManager.instance.GetRandomMultiLaneBlocker();
        PlaceObject(randomMultiLaneblocker, 1);
    }

    /// <summary>
    /// Each column first tries for a full-height obstacle, capped at two per row. Example with
    /// three columns where every roll succeeds: columns 0 and 1 get full-height blockers, and
    /// column 2 falls through to the branch below.
    /// </summary>
    void SummonAllLane(bool mustSpawn) {
        //prevent excess 2 full-height obstacles
        int numberOfFullHeightSpawned = 0;

        for (int i = 0; i < StaticVariables.totalColumn; i++) {
            if (StaticMethods.GetChance(StaticVariables.chanceSummonFullHeightObstacle) && numberOfFullHeightSpawned < 2) {
                GameObject fullHeightObstacle = ObstacleManager.instance.GetRandomFullBlocker();
                PlaceObject(fullHeightObstacle, i);
                numberOfFullHeightSpawned += 1;
            }
            else {
                // With mustSpawn, every column not given a full-height obstacle gets a half
                // blocker. Without it, a column gets a half blocker by chance, otherwise possibly
                // a coin holder, otherwise nothing.
                if (mustSpawn) {
                    GameObject randomObstacle = ObstacleManager.instance.GetRandomHalfBlocker();
                    PlaceObject(randomObstacle, i);
                }
                else {
                    if (StaticMethods.GetChance(StaticVariables.chanceObstacleInColumn)) {
                        GameObject randomObstacle = ObstacleManager.instance.GetRandomHalfBlocker();
                        PlaceObject(randomObstacle, i);
                    }
                    else {
                        if (StaticMethods.GetChance(StaticVariables.chanceCoinInColumn)) {
                            GameObject randomCoin = CoinHolderManager.instance.GetRandomCoinHolder();
                            PlaceObject(randomCoin, i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Columns that miss the obstacle roll, or come after the cap is reached, can still get a coin
    /// holder.
    /// </summary>
    void SummonTwoLane() { 
        //Max one row can contain two obstacles
        int numberOfHalfHeightSpawned = 0;
        for (int i = 0; i < StaticVariables.totalColumn; i++) {
            if (StaticMethods.GetChance(StaticVariables.chanceObstacleInColumn) && numberOfHalfHeightSpawned < 2) {
                GameObject randomObstacle = ObstacleManager.instance.GetRandomObstacle();
                PlaceObject(randomObstacle, i);
                    numberOfHalfHeightSpawned += 1;
            }
            else {
                if (StaticMethods.GetChance(StaticVariables.chanceCoinInColumn)) {
                    GameObject randomCoin = CoinHolderManager.instance.GetRandomCoinHolder();
                    PlaceObject(randomCoin, i);
                }
            }
        }
    }
    /// <summary>
    /// Every column is filled: a car by chance, up to two per row, and a monster otherwise.
    /// </summary>
    void SummonCarMonster() {
        int numberOfCarsSpawned = 0;
        for (int i = 0; i < StaticVariables.totalColumn; i++) {
            if (StaticMethods.GetChance(StaticVariables.chanceSummonCar) && numberOfCarsSpawned < 2) {
                GameObject randomCar = CarManager.instance.GetRandomCar();
                PlaceObject(randomCar, i);
                numberOfCarsSpawned += 1;
            }
            else {
                GameObject randomMonster = MonsterManager.instance.GetRandomMonster();
                PlaceObject(randomMonster, i);
            }
        }
    }
    #endregion

    #region Utilities
    void PlaceObject(GameObject placedObject, int iterationIndex) {
        GetPositionByIndex(iterationIndex);
        // The +1 makes the int range inclusive at both ends. The offset runs along z for an even
        // Nearest90nDegree result and along x otherwise.
        int randomOffset = Random.Range(-StaticVariables.maxLocalZDeviation, StaticVariables.maxLocalZDeviation + 1);
        placedObject.transform.rotation = transform.rotation;
        int nearest90nDegree = StaticMethods.Nearest90nDegree(transform.rotation);
        if (nearest90nDegree % 2 == 0) {
            placedObject.transform.position = targetPosition + new Vector3(0, 0, randomOffset);
        }else {
            placedObject.transform.position = targetPosition + new Vector3(randomOffset, 0, 0);
        }
        placedObject.SetActive(true);
    }

    /// <summary>
    /// Sets targetPosition for PlaceObject. Indices beyond 2 only print a message and leave the
    /// previous position in place.
    /// </summary>
    void GetPositionByIndex(int index) {
        switch (index) {
            case (0):
                targetPosition = leftPosition.transform.position;
                break;
            case (1):
                targetPosition = middlePosition.transform.position;
                break;
            case (2):
                targetPosition = rightPosition.transform.position;
                break;
            default:
                print("Index out of range");
                break;
        }
    }


    #endregion
}
