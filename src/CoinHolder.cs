/*
 * Restores a group of Coin-tagged child objects each time the holder is enabled. Awake records
 * each such direct child and its local position in two parallel lists. OnEnable puts every
 * recorded child back there and activates it again, undoing coins that were collected or pulled
 * away.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinHolder : MonoBehaviour {
    List<Vector3> initialPositions = new List<Vector3>();
    List<GameObject> coinChildren = new List<GameObject>();

    #region MonoBehaviour
    private void Awake() {
        // Only direct children are checked; list indices pair each coin with its saved position.
        foreach(Transform T in transform) {
            if(T.CompareTag("Coin")) {
                coinChildren.Add(T.gameObject);
                initialPositions.Add(T.localPosition);
            }
        }
    }

    private void OnEnable() {
        for(int i=0; i < coinChildren.Count; i++) {
            coinChildren[i].transform.localPosition = initialPositions[i];
            coinChildren[i].SetActive(true);
        }
    }
    #endregion
}
