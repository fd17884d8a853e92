/*
 * Static-batches this object's child meshes each time the object is enabled.
 */
using UnityEngine;

public class StaticBatchCombine : MonoBehaviour {

    void OnEnable()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
