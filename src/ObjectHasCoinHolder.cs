/*
 * On each enable, hides every coin holder in the array and then, with chance
 * chanceCoinHolderParented, shows one chosen at random. All of them are hidden again on disable.
 */
using UnityEngine;

public class ObjectHasCoinHolder : MonoBehaviour{
    public GameObject[] coinHolder;

    void OnEnable() {
        SetCoinHolderState(false);
        if (StaticMethods.GetChance(StaticVariables.chanceCoinHolderParented)) {
            if (coinHolder != null) {
                SetCoinHolderState(true);
            }
        }
    }

    void OnDisable() {
        SetCoinHolderState(false);
    }

    void SetCoinHolderState(bool state) {
        if (state) {
            // The int Range excludes its maximum, so any array index can be chosen; the array
            // needs at least one entry.
            int randomIndex = Random.Range(0, coinHolder.Length);
            coinHolder[randomIndex].SetActive(true);
        }
        else {
            foreach(GameObject C in coinHolder) {
                C.SetActive(state);
            }
        }
    }
}
