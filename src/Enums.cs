/// <summary>
/// Shared enums that name game elements by index: animation states, camera views, the three lanes,
/// power-ups, coin holder sizes, sound and particle kinds, obstacle spawn layouts, tutorials and
/// lightmap sets. LightMapEnum has five members, matching the five rows of
/// StaticVariables.lightMapJaggedArray. Each of TutorialEnum's three members maps to one flag in
/// the StaticMethods tutorial switches.
/// </summary>
public enum DeactivateAfterSecondsEnum
{
    Text,
    Bullet,
    Missile
}

public enum AnimationStateEnum
{
    Running,
    Hovering,
    Jumping,
    Sliding,
}

public enum CameraEnum
{
    Start,
    Main,
    Dead
}

public enum ColumnPosition
{
    Left,
    Middle,
    Right
}

public enum PowerUpEnum
{
    Booster,
    Invisibility,
    Magnet,
    Missile
}

public enum CoinHolderEnum
{
    OneCoin,
    ThreeCoins,
    FiveCoins
}

public enum PlayerDetectorEnum
{
    DetectToStartMove,
    DetectToIncreaseSpeed
}

public enum MoveDirection
{
    Left,
    Right
}

public enum RotatorType
{
    RotateLeft,
    RotateRight
}

#region Particle and Sounds
public enum SFX2DEnum
{
    Coin,
    Tick,
    StartButton,
    Button,
    PopUp,
    Swish,
    PowerUpGet,
    FadeOut,
    Rocket,
    Explosion,
    Fail
}

public enum SFX3DEnum
{
    Bomb,
}

public enum LoopSFX2DEnum
{
    Booster,
    LaserGun,
    Aura
}

public enum BGMEnum
{
    Menu,
    Game
}

public enum ObstacleDestructibleEnum
{
    ObjectDestructibleBullet,
    ObjectDestructibleMissile,
    RobotThief
}

public enum ParticleEnum
{
    Explosion,
    ObjectCollected,
    ExplosionLarge,
    Spark
}
#endregion

public enum ObstacleTriggerParentEnum
{
    ChildrenFullBlock,
    ChildrenMax3LaneBlocker,
    ChildrenMax2LaneBlocker,
    /// <summary>
    /// Explicit values make these two cast to 100 and 99, out of declaration order, while the first
    /// three keep 0, 1 and 2.
    /// </summary>
    ChildrenRandom = 100,
    ChildrenMovingObstacle = 99
}

public enum ObstacleTriggerEnum
{
    CarAndMonsterObstacle,
    FullBlockAllLane,
    Max3LaneBlocker,
    Max2LaneBlocker
}

public enum TutorialEnum
{
    BasicControl,
    Missile,
    Cars
}

public enum LightMapEnum
{
    Platform1,
    Platform2,
    Platform3,
    Platform4,
    Platform5
}
