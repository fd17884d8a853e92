/*
 * Obstacle destroyed by a single Missile-tagged trigger contact. Destruction drops a random coin
 * holder in its place, spawns a large explosion, awards a multiplied score shown as floating text,
 * plays an explosion sound and deactivates the obstacle, and the missile is deactivated too. The
 * targeted flag is set from outside and cleared on disable, so a reused obstacle starts
 * untargeted.
 */
using UnityEngine;

public class ObstacleDestructibleMissile : MonoBehaviour{
    #region Private variables
    bool _targeted;
    #endregion
    #region Public variables
    public bool targeted {
        get {
            return _targeted;
        }
        set {
            _targeted = value;
        }
    }
    #endregion

    #region MonoBehaviour
    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Missile")) {
            DestroyAndDropCoin ();
            // The missile is deactivated after the obstacle's own destruction steps have run.
            col.gameObject.SetActive(false);
        }
    }

    void OnDisable() {
        _targeted = false;
    }
    #endregion

    #region Destroyer Methods
    void DestroyAndDropCoin() {
        CoinHolderManager.instance.PlaceRandomCoinHolder(transform.position, transform.rotation);
        ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.ExplosionLarge);
        GetRewardPoint();
        AudioManager.instance.PlayMultiple2DSFX(SFX2DEnum.Explosion, 1f, 0.3f);
        gameObject.SetActive(false);
    }
    #endregion
    #region Other Methods
    void GetRewardPoint() {
        // The reward is rewardScore × multiplier, shown with a leading "+".
        float plusScoreAmount = StaticVariables.rewardScore * StaticVariables.multiplier;
        TextMeshManager.instance.SummonText(transform.position, "+" + plusScoreAmount.ToString(), StaticVariables.plusTextColor);
        ScoreCalculator.instance.AddExtraPoint(plusScoreAmount);
    }
    #endregion
}
