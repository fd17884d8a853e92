/*
 * Fires pooled bullets over and over while shooting is enabled. EnableShoot sets canShoot and
 * starts the Shooting coroutine only if none is running. DisableShoot only clears the flag, so the
 * loop stops at its next check, after the current wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterShooting : MonoBehaviour {
    #region Public variables
    public GameObject bulletSpawnPoint;
    #endregion

    #region Private variables
    /// <summary>
    /// canShoot is the loop condition; inShooting prevents a second coroutine from starting
    /// alongside the first.
    /// </summary>
    bool canShoot;
    bool inShooting;
    bool inRecharge;
    #endregion

    #region Methods
    public void EnableShoot() {
        canShoot = true;
        if (!inShooting) {
            StartCoroutine(Shooting());
            inShooting = true;
        }
    }

    public void DisableShoot() {
        canShoot = false;
    }

    IEnumerator Shooting() {
        while (canShoot) {
            GameObject newBullet = BulletManager.instance.GetBullet();
            newBullet.transform.rotation = bulletSpawnPoint.transform.rotation;
            // Each bullet is shifted by a random amount up to bulletRecoilPosition either way. The
            // shift is along world x when StaticMethods.Nearest90nDegree returns an even value,
            // and along world z otherwise.
            int nearest90nDegree = StaticMethods.Nearest90nDegree(newBullet.transform.rotation);
            float randomRecoilPosition = Random.Range(-StaticVariables.bulletRecoilPosition, StaticVariables.bulletRecoilPosition);
            if (nearest90nDegree % 2 == 0) {
                newBullet.transform.position = bulletSpawnPoint.transform.position + Vector3.right * randomRecoilPosition;
            } else {
                newBullet.transform.position = bulletSpawnPoint.transform.position + Vector3.forward * randomRecoilPosition;
            }
            newBullet.SetActive(true);
            // One bullet is fired every delayBetweenBullet seconds.
            yield return new WaitForSeconds(StaticVariables.delayBetweenBullet);
        }

        // The loop ends once canShoot is false, and this then clears inShooting so a later
        // EnableShoot can start a new coroutine. A quick DisableShoot and EnableShoot keeps this
        // one running.
        inShooting = false;
    }
    #endregion
}
