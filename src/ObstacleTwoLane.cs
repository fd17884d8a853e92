/*
 * Each time it is enabled, moves the assigned obstacle to one of the given positions, chosen at
 * random; positions must not be empty.
 */
using UnityEngine;

public class ObstacleTwoLane : MonoBehaviour{
    #region Public variables
    public GameObject obstacle;
    public Transform[] positions;
    #endregion

    #region MonoBehavour
    void OnEnable() {
        int index = Random.Range(0, positions.Length);
        obstacle.transform.position = positions[index].position;
    }
    #endregion
}
