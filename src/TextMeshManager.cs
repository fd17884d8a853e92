using UnityEngine;
using System.Collections.Generic;

public class TextMeshManager : MonoBehaviour
{
	public static TextMeshManager instance {
	get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<TextMeshManager>();
			}
			return _instance;
		}
	}
	private static TextMeshManager _instance;

	/// <summary>
	/// Needs a TextMesh, and a DeactivateAfterSeconds that hides it again.
	/// </summary>
	public GameObject textPrefab;
	List<GameObject> allTexts = new List<GameObject>();
	int totalPooled = 5;

	void Awake()
	{
		for (int i=0;i<totalPooled;i++)
		{
			GameObject clone = Instantiate(textPrefab);
			clone.SetActive(false);
			allTexts.Add(clone);
		}
	}

	#region Summon
	public void SummonText(Vector3 position, string text, Color color)
	{
		GameObject textObject = RetrieveText();
		TextMesh textMesh = textObject.GetComponent<TextMesh>();
		textMesh.text = text;
		textMesh.color = color;
		textObject.transform.position = position;
		textObject.SetActive(true);
	}
	#endregion

	#region Pooling
	/// <summary>
	/// Returns the first inactive text, or grows the pool by one inactive clone.
	/// </summary>
	private GameObject RetrieveText()
	{
		for (int i=0;i<allTexts.Count;i++)
		{
			if (!allTexts[i].activeInHierarchy)
			{
				return allTexts[i];
			}
		}

		GameObject clone = Instantiate(textPrefab);
		clone.SetActive(false);
		allTexts.Add(clone);
		return clone;
	}
	#endregion
}
