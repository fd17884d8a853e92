/*
 * Scatters coin holders across the lanes. SpawnRandomCoin rolls chanceSpawnFlyingCoin once per
 * column. On each success it places a random coin holder from CoinHolderManager at the left,
 * middle or right anchor for that index, rotated to match this trigger and shifted a random whole
 * number of units along the lane.
 */
using UnityEngine;

public class FlyingCoinTrigger : MonoBehaviour {
    public Transform leftPosition;
    public Transform middlePosition;
    public Transform rightPosition;

    /// <summary>
    /// Written by GetPositionByIndex and read right after by PlaceObject, so that call order must
    /// stay.
    /// </summary>
    Vector3 targetPosition;

    #region Sumon Methods
    public void SpawnRandomCoin() {
        for (int i=0; i < StaticVariables.totalColumn; i++) {
            if (StaticMethods.GetChance(StaticVariables.chanceSpawnFlyingCoin)) {
                GameObject randomCoinObject = CoinHolderManager.instance.GetRandomCoinHolder();
                PlaceObject(randomCoinObject, i);
            }
        }
    }
    #endregion

    #region Spawn Utilities
    void PlaceObject(GameObject placedObject, int iterationIndex) {
        GetPositionByIndex(iterationIndex);
        // Random.Range with int arguments excludes the maximum, so the +1 makes the range
        // inclusive: a maximum of 3 yields −3 to 3. The offset runs along world z for an even
        // Nearest90nDegree result and along x otherwise.
        int randomOffset = Random.Range(-StaticVariables.maxLocalZDeviation, StaticVariables.maxLocalZDeviation + 1);
        placedObject.transform.rotation = transform.rotation;
        int nearest90nDegree = StaticMethods.Nearest90nDegree(transform.rotation);
        if (nearest90nDegree % 2 == 0) {
            placedObject.transform.position = targetPosition + new Vector3(0, 0, randomOffset);
        } else {
            placedObject.transform.position = targetPosition + new Vector3(randomOffset, 0, 0);
        }
        placedObject.SetActive(true);
    }

    /// <summary>
    /// Indices 0 to 2 map to the three anchors. Any other index only prints a message and leaves
    /// targetPosition at its previous value.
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
