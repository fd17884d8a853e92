/*
 * Per-frame hotkeys: F12 saves a double-size screenshot named by local time, and Escape opens the
 * pause screen.
 */
using UnityEngine;
using System;

public class Utilities : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            string name ="Screenshot " +
               DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png";
            Application.CaptureScreenshot(name, 2);
            Debug.Log("Screenshot captured");
        }
        // Escape is ignored when no run is in progress or Time.timeScale is zero.
        if (Input.GetKeyDown(KeyCode.Escape) && !StaticVariables.gameOver && Time.timeScale != 0)
        {
            UIManager.instance.PauseButtonPressed();
        }
	}
}
