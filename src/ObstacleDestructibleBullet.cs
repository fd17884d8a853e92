/*
 * Obstacle that loses one hit point per bullet and is destroyed at zero. OnEnable sets health from
 * StaticVariables for each of two types. Each bullet is deactivated on contact. For RobotThief,
 * every other hit drops a one-coin holder, and touching the player while alive destroys the robot
 * at once. Die spawns an explosion, plays a sound and, for RobotThief, awards a multiplied score
 * shown as floating text.
 */
using UnityEngine;

public class ObstacleDestructibleBullet : MonoBehaviour{
    #region Public variables
    public ObstacleDestructibleEnum obstacleType;
    #endregion

    #region Private variables
    int healthPoint;
    /// <summary>
    /// Both flags flip on every bullet hit and are not reset on enable, so the alternation carries
    /// over when the object is reused.
    /// </summary>
    bool canSpawnCoin = true;
    bool showSpark = true;
    #endregion

    #region MonoBehaviour
    void OnEnable() {
        if (obstacleType == ObstacleDestructibleEnum.ObjectDestructibleBullet) {
            healthPoint = StaticVariables.objectDestructibleBulletHP;
        }
        if (obstacleType == ObstacleDestructibleEnum.RobotThief) {
            healthPoint = StaticVariables.robotThiefHealth;
        }
    }

    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Bullet")) {
            col.gameObject.SetActive(false);
            // Health must land exactly on 0 for CheckHealth to destroy the obstacle. Types other
            // than the two handled in OnEnable keep whatever value they had before.
            healthPoint--;

            //Character steals coin
            if (obstacleType == ObstacleDestructibleEnum.RobotThief) {
                if (canSpawnCoin) {
                    GameObject oneCoin = CoinHolderManager.instance.GetCoinHolderByEnum(CoinHolderEnum.OneCoin);
                    oneCoin.transform.position = transform.position;
                    oneCoin.transform.rotation = transform.rotation;
                    oneCoin.SetActive(true);
                }
                // With a fresh object, hits 1, 3, 5 and so on drop a coin, and the even hits do
                // not.
                canSpawnCoin = !canSpawnCoin;
            }

            CheckHealth();
            if (showSpark) {
                ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.Spark);
            }
            // The spark is summoned after CheckHealth, so a due spark still appears on the killing
            // hit.
            showSpark = !showSpark;
        }

        if (col.CompareTag("Player")) {
            if (obstacleType == ObstacleDestructibleEnum.RobotThief) {
                if (StaticVariables.alive) {
                    // Setting health to 0 destroys the robot through the normal path, which also
                    // awards its score.
                    healthPoint = 0;
                    CheckHealth();
                }
            }
        }
    }
    #endregion

    #region Methods
    void CheckHealth() {
        if(healthPoint == 0) {
            Die();
        }
    }

    void Die() {
        ParticleManager.instance.SummonParticle(transform.position, ParticleEnum.Explosion);
        if(obstacleType == ObstacleDestructibleEnum.ObjectDestructibleBullet) {
            //Dont do anything here
        }
        if(obstacleType == ObstacleDestructibleEnum.RobotThief) {
            // The reward is rewardScore × multiplier; for example, 50 × 2 shows "+100" and adds
            // 100 points.
            float plusScoreAmount = StaticVariables.rewardScore * StaticVariables.multiplier;
            TextMeshManager.instance.SummonText(transform.position, "+" + plusScoreAmount.ToString(), StaticVariables.plusTextColor);
            ScoreCalculator.instance.AddExtraPoint(plusScoreAmount);
        }
        AudioManager.instance.PlayMultiple2DSFX(SFX2DEnum.Explosion, 1f, 0.3f);
        gameObject.SetActive(false);
    }
    #endregion
}
