/*
 * Turns the player through a corner when the player first enters and no other bend is running. It
 * marks a bend in progress, pauses shooting, and on each fixed step writes a blended position and
 * rotation to StaticVariables for other code to apply. At the end it snaps the player to the end
 * point, turned 90 degrees, and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class RotateTrigger : MonoBehaviour {

	public ColumnPosition columnWhenEnter;
	public RotatorType rotatorType;
	public GameObject middlePoint;
	public GameObject endPoint;

	Quaternion startRotation, endRotation;
	Vector3 startPosition, middlePosition, endPosition;
	CharacterInteraction charInteractionScript;

	/// <summary>
	/// Blocks re-entry until the player exits, so one pass starts only one bend.
	/// </summary>
	bool entered;

	void OnTriggerEnter(Collider col){
		if (col.CompareTag("Player") && !entered && !StaticVariables.bending){
			charInteractionScript = col.GetComponent<CharacterInteraction>();
			StartCoroutine(Rotate(col));
			entered = true;
			StaticVariables.currentColumn = columnWhenEnter;
		}
	}

	IEnumerator Rotate(Collider col){
		StaticVariables.bending = true;
		charInteractionScript.PauseShooting();
		startPosition = col.transform.position;
		middlePosition = middlePoint.transform.position;
		endPosition = endPoint.transform.position;
		// Setting the middle and end points to the player's height keeps the curve level.
		middlePosition.y = startPosition.y;
		endPosition.y = startPosition.y;
		startRotation = col.transform.rotation;
		endRotation = startRotation;
		if (rotatorType == RotatorType.RotateLeft){
			endRotation = endRotation * Quaternion.Euler(0,-90,0);
		}
		if (rotatorType == RotatorType.RotateRight){
			endRotation = endRotation * Quaternion.Euler(0,90,0);
		}

		float time = 0;
		float distance = Vector3.Distance(startPosition,endPosition);
		// Progress is speed over straight-line distance: a speed of 10 over a distance of 5 gives
		// 2 per second, a bend of about half a second.
		float rate = StaticVariables.characterSpeed / distance;
		while (time < 1){
			time += Time.deltaTime * rate;
			StaticVariables.nextRotation = Quaternion.Lerp(startRotation, endRotation, time);
			// The nested lerps trace a quadratic Bezier curve that bends toward the middle point.
			StaticVariables.nextPosition = Vector3.Lerp(Vector3.Lerp(startPosition, middlePosition, time), Vector3.Lerp(middlePosition, endPosition, time), time);
			yield return new WaitForFixedUpdate();
		}
		endPosition.y = col.transform.position.y;
		col.transform.rotation = endRotation;
		col.transform.position = endPosition;	
		StaticVariables.bending = false;
		StaticVariables.currentColumn = columnWhenEnter;
	}

	void OnTriggerExit(Collider col){
		if (col.CompareTag("Player")){
			entered = false;
		}
	}
}
