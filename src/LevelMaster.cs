/*
 * Drives the scene's game state. On load it sizes the screen and stops the player, then either
 * shows the start camera or, when UserPreference.restartLevel is set, goes straight into play. The
 * public methods then start, restart, finish, pause, resume or quit the game.
 * StaticVariables.gameOver is set true in Awake and cleared only when play begins.
 */
using UnityEngine;

public class LevelMaster : MonoBehaviour {

	static LevelMaster _instance;
	CharacterInteraction charInteract;

	/// <summary>
	/// The instance is found with FindObjectOfType on first use and cached after that.
	/// </summary>
	public static LevelMaster instance{
		get{
			if(_instance == null)
				_instance = FindObjectOfType<LevelMaster>();
			return _instance;   
		}
	}

	void Awake(){
		if (SystemInfo.deviceType == DeviceType.Desktop){
			int height = Screen.height;
			// Integer division gives a 9:16 portrait width: a height of 1080 gives 1080/16 = 67,
			// then 67 × 9 = 603, a little under the exact 607.5.
			int width = height/16 * 9;
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
				Screen.SetResolution(width, height, true);
			else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
				Screen.SetResolution(width, height, false);
		}
		// The swipe threshold is a fraction of the screen width, so it scales with the display.
		StaticVariables.minSwipeDistance = Screen.width * StaticVariables.minSwipeToWidth;
		Screen.orientation = ScreenOrientation.Portrait;
		Time.timeScale = 1;
		StaticVariables.gameOver = true;
		charInteract = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterInteraction>();
		charInteract.DisableMovement();
		AudioManager.instance.StopAllLoop2DSFX();
		// Both branches end with the camera set. Only the restart branch resets data, starts
		// scoring and clears gameOver without waiting for StartLevel.
		if(!UserPreference.restartLevel){
			//not restart level
			CameraManager.instance.EnableOneCamera(CameraEnum.Start);
		} else {
			// restart level
			charInteract.EnableMovement();
			StaticVariables.RestartData();
			UIManager.instance.SkipStartPage();
			CameraManager.instance.EnableOneCamera(CameraEnum.Main);
			Time.timeScale = 1;
			ScoreCalculator.instance.StartUpdateScore();
			StaticVariables.gameOver = false;
			AudioManager.instance.PlayBGM(BGMEnum.Game, true, 3);
		}
	}

	public void StartLevel(){
		charInteract.EnableMovement();
		Time.timeScale = 1;
		CameraManager.instance.TransitionCamera(CameraEnum.Start, CameraEnum.Main);	
		ScoreCalculator.instance.StartUpdateScore();
		StaticVariables.gameOver = false;
		AudioManager.instance.PlayBGM(BGMEnum.Game, true, 3);
	}
	public void RestartLevel(){
		UserPreference.restartLevel = true;
		// Awake checks the flag set just above after the reload, so the start page is skipped.
		Application.LoadLevel(0);
	}

	public void GameFinish(){
		StaticVariables.gameOver = true;
		HighScoreManager.instance.InputNewScore(StaticVariables.score);
		HighScoreManager.instance.InputNewCoins(StaticVariables.totalCoinCollected);
		AudioManager.instance.PlayBGM(BGMEnum.Menu, true, 2);
	}

	public void PauseGame(){
		Time.timeScale = 0;
	}

	public void ResumeGame(){
		Time.timeScale = 1;
	}

	public void QuitGame(){
		Application.Quit();
	}

}
