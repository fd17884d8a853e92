/*
 * Keeps the object turned to face away from the main camera, checking every updateEveryNSeconds
 * while enabled. OnDisable clears the loop flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtCam : MonoBehaviour {

    bool runThisScript;

    void OnEnable() {
        runThisScript = true;
        StartCoroutine(LookCam());
    }

    IEnumerator LookCam() {
        while (runThisScript) {
            // 2p − c mirrors the camera position through the object, so forward points away from
            // the camera. Example: object at (0,0,10) and camera at origin give a look target of
            // (0,0,20).
            transform.LookAt(2 * transform.position - Camera.main.transform.position);
            yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
        }
    }

    void OnDisable() {
        runThisScript = false;
    }
}
