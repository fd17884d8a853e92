using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateAfterSeconds : MonoBehaviour {
    #region Public variables
    public DeactivateAfterSecondsEnum objectEnum;
    #endregion

    #region MonoBehaviour
    void OnEnable() {
        StartCoroutine(Deactivate());
    }
    #endregion

    #region Other methods
    /// <summary>
    /// Lifetimes are 1.5 s for Text, 4 s for Bullet and 15 s for Missile. Any other value
    /// turns the object off at once.
    /// </summary>
    IEnumerator Deactivate() {
        if(objectEnum == DeactivateAfterSecondsEnum.Text) {
            yield return new WaitForSeconds(StaticVariables.textMeshLifetime);
        }
        if (objectEnum == DeactivateAfterSecondsEnum.Bullet) {
            yield return new WaitForSeconds(StaticVariables.bulletLifetime);
        }
        if(objectEnum == DeactivateAfterSecondsEnum.Missile) {
            yield return new WaitForSeconds(StaticVariables.missileMaxLifetime);
        }
        gameObject.SetActive(false);
    }
    #endregion
}
