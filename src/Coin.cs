/*
 * A coin that copies a shared rotation, adds to the score when the player touches it, and can be
 * pulled toward the player. Start caches the Player-tagged object and its CharacterInteraction.
 * OnEnable resets the moving state and restarts the rotation coroutine on every activation.
 * MoveToCharacter moves the coin toward the player in fixed time steps, and the moving property
 * stays true until it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour {
    #region Private variables
    GameObject character;
    bool _moving;

    CharacterInteraction charInteract;
    #endregion

    #region Public variables
    public bool moving {
        get {
            return _moving;
        }
    }
    #endregion

    #region MonoBehaviour
    void Awake() {
    }

    void Start() {
        character = GameObject.FindGameObjectWithTag("Player");
        charInteract = character.GetComponent<CharacterInteraction>();
    }

    void OnEnable() {
        _moving = false;
        transform.rotation = GlobalCoinAnimation.coinQuaternion;

        StartCoroutine(Rotating());
    }

    IEnumerator Rotating() {
        // Copying GlobalCoinAnimation.coinQuaternion, rather than rotating each coin on its own,
        // keeps all coins in step. The loop ends once the coin is disabled.
        while (isActiveAndEnabled) {
            transform.rotation = GlobalCoinAnimation.coinQuaternion;
            yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
        }
    }

    void OnTriggerEnter(Collider col) {
        // Collection adds to the score, plays a particle effect, deactivates the coin and plays
        // the sound at its position.
        if (col.CompareTag("Player")) {
            ScoreCalculator.instance.GetCoin();
            charInteract.CoinParticle();
            gameObject.SetActive(false);
            AudioManager.instance.PlayCoinSFX(transform.position);
        }
    }
    #endregion

    #region Other methods
    public void MoveToCharacter() {
        StartCoroutine(MovingToCharacter());
    }

    IEnumerator MovingToCharacter() {
        _moving = true;
        Vector3 initialPosition = transform.position;

        float time = 0;
        // Each step advances time by updateEveryNSeconds / coinTimeToPlayer, so arrival takes
        // about coinTimeToPlayer seconds. Example: 0.5 s with steps of 0.05 takes 10 steps. The
        // lerp target is read again each step, so the coin follows a moving player.
        float rate = 1 / StaticVariables.coinTimeToPlayer;
        while (time < 1) {
            time += StaticVariables.updateEveryNSeconds * rate;
            transform.position = Vector3.Lerp(initialPosition, character.transform.position, time);
            yield return new WaitForSeconds(StaticVariables.updateEveryNSeconds);
        }
        _moving = false;
    }
    #endregion
}
