/*
 * Moves an obstacle along its local backward direction once StartMoving is called. Its speed is
 * reset from movingObstaclesInitialSpeed on each enable and scaled by IncreaseSpeed. The loop
 * stops when the object is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingObstacle : MonoBehaviour{
    #region Public variables
    string _methodToCall;
    #endregion

    #region Private variables
    bool canMove;
    float obstacleSpeed;
    #endregion

    #region MonoBehaviour
    void OnEnable() {
        obstacleSpeed = StaticVariables.movingObstaclesInitialSpeed;
    }
    #endregion

    #region Other methods
    public void StartMoving() {
        canMove = true;
        StartCoroutine(Moving());
    }

    IEnumerator Moving() {
        while (canMove) {
            // Each step moves speed × fixedDeltaTime and runs every updateEveryNSeconds, so speed
            // per second is speed × fixedDeltaTime / updateEveryNSeconds. Example: 10 × 0.02 /
            // 0.02 gives 10 units per second.
            transform.Translate(-Vector3.forward * obstacleSpeed * Time.fixedDeltaTime);
            yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
        }
    }

    public void IncreaseSpeed() {
        // The multiplier compounds with each call and resets only on the next enable.
        obstacleSpeed *= StaticVariables.movingObstaclesSpeedMultiplier;
    }

    void OnDisable() {
        canMove = false;
    }
    #endregion
}
