using UnityEngine;
using System.Collections;

public class ScoreCalculator : MonoBehaviour
{
	public static ScoreCalculator instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ScoreCalculator>();
			}
			return _instance;
		}
	}
	private static ScoreCalculator _instance;

	#region Score
	public void StartUpdateScore()
	{
		StartCoroutine(UpdateScore());
	}

	/// <summary>
	/// Waits before checking gameOver, since LevelMaster clears gameOver only after this starts.
	/// Each step of updateEveryNSeconds adds the distance run in it, and the score gets that
	/// distance times the multiplier. Every upgradeSpeedEvery seconds of running the multiplier
	/// and the speed go up.
	/// </summary>
	IEnumerator UpdateScore()
	{
		float runningTime = 0;

		yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
		while (!StaticVariables.gameOver)
		{
			float distance = StaticVariables.characterSpeed * StaticVariables.updateEveryNSeconds;
			StaticVariables.totalDistance += distance;
			StaticVariables.score += distance * StaticVariables.multiplier;

			runningTime += StaticVariables.updateEveryNSeconds;
			if (runningTime >= StaticVariables.upgradeSpeedEvery)
			{
				runningTime -= StaticVariables.upgradeSpeedEvery;
				StaticVariables.multiplier++;
				StaticMethods.UpgradeSpeed();
			}

			UIManager.instance.UpdateScoreData(StaticVariables.score, StaticVariables.totalCoinCollected, StaticVariables.multiplier);
			yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
		}
	}

	public void AddExtraPoint(float points)
	{
		StaticVariables.extraPoints += points;
		StaticVariables.score += points;
	}
	#endregion

	#region Coins
	public void GetCoin()
	{
		StaticVariables.totalCoinCollected++;
		UIManager.instance.UpdateScoreData(StaticVariables.score, StaticVariables.totalCoinCollected, StaticVariables.multiplier);
	}
	#endregion
}
