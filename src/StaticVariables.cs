/*
 * Global game state kept in static fields: the current run's score and flags, tuning constants,
 * spawn percentages and saved high score lists. Other classes read and write many of these values
 * directly. Several speeds are stored as products of the walking speed, so anything that changes
 * walking speed must recompute them, as StaticMethods.UpgradeSpeed and RestartData do. RestartData
 * returns the per-run fields to their starting values and leaves the tutorial flags, high score
 * lists and spawn chances untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StaticVariables
{
    /// <summary>
    /// Starts true, so Utilities ignores Escape until a run has begun.
    /// </summary>
    public static bool gameOver = true;
    public static float score = 0.0f;
    public static uint multiplier = 1;
    public static int totalCoinCollected = 0;
    public static float totalDistance = 0;
    public static float extraPoints = 0.0f;

    public static bool controlTut = false;
    public static bool missileTut = false;
    public static bool carsTut = false;

    /// <summary>
    /// High score history. The high score screen shows the first maxDataSaved entries of each list
    /// in stored order and fills any missing rows with 0.
    /// </summary>
    public static List<float> scoreList = new List<float>();
    public static List<int> coinsList = new List<int>();

    #region Constants
    public const float updateEveryNSeconds = 0.03f;

    public const int defaultLayer = 0;
    public const int invisibleLayer = 8;
    public const int groundLayer = 9;
    public const int obstacleLayer = 10;

    public const float upgradeSpeedEvery = 20;
    public const int totalColumn = 3;
    public const int continueTime = 3;
    public const float minSwipeToWidth = .1f;

    public static float minSwipeDistance;
    public static Vector3 nextPosition;
    public static Quaternion nextRotation;
    public static Vector3 nextPlatformPosition;
    public static Quaternion nextPlatformRotation;        
    /// <summary>
    /// Five rows, one per LightMapEnum member; the inner arrays start null.
    /// </summary>
    public static LightMapData[][] lightMapJaggedArray = new LightMapData[5][];

    public const string scoreArrayKey = "AD_SCOREARRAY";
    public const string coinsArrayKey = "AD_COINSARRAY";
    public const int maxDataSaved = 3;
    #endregion

    #region Character Variables
    public static bool alive = true;

    /// <summary>
    /// Static initializers run in textual order, so this backing field must stay above
    /// characterSpeed and the derived speeds that read the property.
    /// </summary>
    private static float _characterWalkingSpeed = 22.5f;
    public static float characterWalkingSpeed
    {
        get { return _characterWalkingSpeed; }
        set
        {
            // Values above maxCharacterSpeed are dropped without error and the old speed stays:
            // from 22.5, six raises of 2.5 reach 37.5 and the seventh is ignored.
            if (value <= maxCharacterSpeed)
                _characterWalkingSpeed = value;
        }
    }
    public const float speedIncrement = 2.5f;
    public const float maxCharacterSpeed = 37.5f;
    public static float characterSpeed = characterWalkingSpeed;
    public const float jumpSpeed = 10;
    public static float gravity = 20;
    public const float landingRayCastHeight = 1.8f;
    public static ColumnPosition currentColumn = ColumnPosition.Middle;
    public const float changeColumnTime = .2f;
    public const float columnDistance = 3;
    public const float changeColumnSpeedPerSecond = 15;
    public static bool bending = false;
    public const float slidingTime = .75f;

    public const float deltaHeight = 1.0f;
    public const float deltaCenterY = 0.5f;
    #endregion

    #region Road Variables
    public const int minStraightPlatformsBetweenTurn = 2;
    public static int totalStraightPlatformAfterTurn = 0;
    public const int minStraightStaticForDynamicPlatform = 1;
    #endregion

    #region Obstacle Variables
    public const float bulletLifetime = 4;
    /// <summary>
    /// Starts at 22.5 times 2.5, or 56.25; the multiplier is a const, so it is available even
    /// though it is declared below.
    /// </summary>
    public static float bulletSpeed = characterWalkingSpeed * bulletSpeedMultiplier;
    public const float bulletSpeedMultiplier = 2.5f;
    public const float delayBetweenBullet = .1f;
    public static bool inShooting = false;
    public const float bulletRecoilPosition = .3f;
    public const int maxLocalZDeviation = 12;
    public const int objectDestructibleBulletHP = 15;
    public const int robotThiefHealth = 10;
    public const int objectDestructibleMissileHP = 1;

    public static float movingObstaclesRatioSpeedToPlayer = 1.5f;
    /// <summary>
    /// 22.5 times 1.5 gives 33.75. UpgradeSpeed leaves this value alone, and only RestartData
    /// recomputes it.
    /// </summary>
    public static float movingObstaclesInitialSpeed = characterWalkingSpeed * movingObstaclesRatioSpeedToPlayer;
    public const float movingObstaclesSpeedMultiplier = 1.5f;

    public const float deductionScore = 30.0f;
    public const float rewardScore = 40.0f;
    public static Color plusTextColor = new Color(1, 0, 0);
    public static Color minusTextColor = new Color(1, 0, 0);
    public const float textMeshLifetime = 1.5f;

    public const float expiredWarningTime = 2.5f;
    public const float blinkIntervalTime = .1f;
    public static float magnetTime = 20;
    public static float invisibilityTime = 18;

    public const float coinTimeToPlayer = .3f;
    #endregion

    #region Flying Variables
    public static bool flying = false;
    public const float yFlyingPosition = 13;
    /// <summary>
    /// 22.5 times 2 gives 45 at the start.
    /// </summary>
    public static float flyingSpeed = characterWalkingSpeed * flyingSpeedMult;
    public const float flyingSpeedMult = 2f;
    public static bool ascending = false;
    public const float ascedingTime = 1f;
    public const float boosterTime = 10;
    public const float descendingTime = 1f;
    public const float flyingWarningTime = .75f;
    #endregion

    #region Missile Variables
    public const float missileMultiplier = 3.5f;
    /// <summary>
    /// 22.5 times 3.5 gives 78.75 at the start.
    /// </summary>
    public static float missileSpeed = characterWalkingSpeed * missileMultiplier;
    public const float homingMissileRadius = 100;
    public const float randomYBezierMissile = 15;
    public const float missileMaxLifetime = 15;
    public const float missileCooldown = 3;
    private static uint _totalMissile = 0;
    public static bool canShootMissile = true;
    /// <summary>
    /// Counts missiles in the inventory: GetMissile adds one, and UIManager.MissileClicked spends
    /// one only when the count is above zero.
    /// </summary>
    public static uint totalMissile
    {
        get { return _totalMissile; }
        set
        {
            if (value >= 0)
                _totalMissile = value;
        }
    }
    #endregion

    #region Enemy Variables
    /// <summary>
    /// Percent chances on the same 0 to 100 scale as StaticMethods.GetChance.
    /// </summary>
    public static int chanceCoinInColumn = 50;
    public static int chanceCoinHolderParented = 50;

    public static int chanceTurnPlatform = 50;
    public static int chanceMovingObstaclesPlatform = 40;
    public static int chanceObstacleInColumn = 50;

    public static int chanceSummonCar = 50;
    public static int chanceSummonFullHeightObstacle = 30;
    public static int chanceSummonMultiLane = 70;

    public static int chancePlatformBlockAll = 40;
    public static int chancePlatformMax3Lane = 30;
    public static int chancePlatformMax2Lane = 50;
    #endregion

    #region PowerUp Variables
    public static int chanceSpawnPowerUp = 20;
    public static int chanceSpawnFlyingCoin = 40;
    #endregion

    /// <summary>
    /// Call before a new run to reset the run's flags, score, speeds and missile state. Walking
    /// speed is set first because the derived speeds read it.
    /// </summary>
    public static void RestartData()
    {
        alive = true;
        currentColumn = ColumnPosition.Middle;

        score = 0;
        multiplier = 1;
        totalCoinCollected = 0;
        totalDistance = 0;
        extraPoints = 0;
        // Passes the setter's cap check, since 22.5 is below 37.5.
        characterWalkingSpeed = 22.5f;
        characterSpeed = characterWalkingSpeed;
        bulletSpeed = characterWalkingSpeed * bulletSpeedMultiplier;
        movingObstaclesInitialSpeed = characterWalkingSpeed * movingObstaclesRatioSpeedToPlayer;
        inShooting = false;
        missileSpeed = characterWalkingSpeed * missileMultiplier;
        flyingSpeed = characterWalkingSpeed * flyingSpeedMult;
        flying = false;
        ascending = false;
        bending = false;
        totalMissile = 0;
        canShootMissile = true;
    }
}
