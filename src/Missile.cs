/*
 * Flies the object along a curved path from a start point to a target. MoveToTarget records both
 * ends, notes whether the target has a MovingObstacle, and starts Moving by name. Moving steps
 * along a quadratic Bézier curve whose control point sits above the midpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Missile : MonoBehaviour {

    #region Private variables
    Vector3 initialPosition;
    Vector3 targetPosition;
    GameObject targetGameObject;
    bool isTargetMoving;
    #endregion

    #region Move Methods
    public void MoveToTarget(Vector3 startPoint, GameObject endObject) {
        initialPosition = startPoint;
        targetPosition = endObject.transform.position;
        targetGameObject = endObject;
        if (endObject.GetComponent<MovingObstacle>() != null) {
            isTargetMoving = true;
        }
        StartCoroutine("Moving");
    }

    IEnumerator Moving() {
        // The control point is raised a random 0 to 16 units, so arc height differs from shot to
        // shot.
        Vector3 middlePosition = (targetPosition - initialPosition) / 2 + initialPosition + new Vector3(0, Random.Range(0f, 16f), 0);
        // Duration is straight-line distance divided by missileSpeed; for example, 40 units at 20
        // per second gives 2 s and a rate of 0.5. The curved path is longer than this, so the
        // actual speed is higher.
        float totalTime = Vector3.Distance(targetPosition, initialPosition) / StaticVariables.missileSpeed;
        float time = 0;
        float rate = 1 / totalTime;
        while (time < 1) {
            // A moving target's current position is read on every step, but the duration stays as
            // computed at launch.
            if (isTargetMoving) {
                targetPosition = targetGameObject.transform.position;
            }
            time += rate * StaticVariables.updateEveryNSeconds;
            // Lerping between two lerps at the same t gives a point on the quadratic Bézier
            // through the start, control point and target.
            transform.position = Vector3.Lerp(Vector3.Lerp(initialPosition, middlePosition, time), Vector3.Lerp(middlePosition, targetPosition, time), time);
            yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
        }
    }
    #endregion
}
