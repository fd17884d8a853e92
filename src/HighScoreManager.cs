using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class HighScoreManager : MonoBehaviour
{
	public static HighScoreManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<HighScoreManager>();
			}
			return _instance;
		}
	}
	private static HighScoreManager _instance;

	/// <summary>
	/// Each table is saved as one string of values joined by this, written in the invariant
	/// culture.
	/// </summary>
	const char separator = '|';

	/// <summary>
	/// Reloads both tables from PlayerPrefs whenever the scene loads, replacing what the lists
	/// held.
	/// </summary>
	void Awake()
	{
		StaticVariables.scoreList.Clear();
		foreach (string value in LoadValues(StaticVariables.scoreArrayKey))
		{
			StaticVariables.scoreList.Add(float.Parse(value, CultureInfo.InvariantCulture));
		}

		StaticVariables.coinsList.Clear();
		foreach (string value in LoadValues(StaticVariables.coinsArrayKey))
		{
			StaticVariables.coinsList.Add(int.Parse(value, CultureInfo.InvariantCulture));
		}
	}

	#region Input
	public void InputNewScore(float newScore)
	{
		List<float> scoreList = StaticVariables.scoreList;
		scoreList.Add(newScore);
		scoreList.Sort((a, b) => b.CompareTo(a));
		KeepBest(scoreList);

		string[] values = new string[scoreList.Count];
		for (int i=0;i<scoreList.Count;i++)
		{
			values[i] = scoreList[i].ToString("R", CultureInfo.InvariantCulture);
		}
		SaveValues(StaticVariables.scoreArrayKey, values);
	}

	public void InputNewCoins(int newCoins)
	{
		List<int> coinsList = StaticVariables.coinsList;
		coinsList.Add(newCoins);
		coinsList.Sort((a, b) => b.CompareTo(a));
		KeepBest(coinsList);

		string[] values = new string[coinsList.Count];
		for (int i=0;i<coinsList.Count;i++)
		{
			values[i] = coinsList[i].ToString(CultureInfo.InvariantCulture);
		}
		SaveValues(StaticVariables.coinsArrayKey, values);
	}
	#endregion

	#region Saving
	/// <summary>
	/// The list is sorted highest first, so dropping the tail keeps the best maxDataSaved.
	/// </summary>
	private void KeepBest<T>(List<T> list)
	{
		if (list.Count > StaticVariables.maxDataSaved)
		{
			list.RemoveRange(StaticVariables.maxDataSaved, list.Count - StaticVariables.maxDataSaved);
		}
	}

	private void SaveValues(string key, string[] values)
	{
		PlayerPrefs.SetString(key, string.Join(separator.ToString(), values));
		PlayerPrefs.Save();
	}

	private string[] LoadValues(string key)
	{
		return PlayerPrefs.GetString(key, "").Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
	}
	#endregion
}
