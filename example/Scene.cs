// The game's scene, built in code as the Unity editor would have saved it: the objects, their
// components and the fields the Inspector sets. Prefabs are inactive objects that the managers copy.
// Art is placeholder: empty materials, named clips with a length, particle systems with a duration.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scene
{
    /// <summary>
    /// This is the length of straight platforms and the z of their exit. Host.Ahead's 60-unit
    /// look-ahead covers the same distance.
    /// </summary>
    public const float PlatformLength = 60;

    /// <summary>
    /// BuildRunner sets runner before BuildManagers reads it as the missile launch point.
    /// </summary>
    public static GameObject runner, firstPlatform;
    public static GameObject[] powerUps;
    /// <summary>Every button, with the name the host clicks it by.</summary>
    public static readonly List<(string name, UIButton button)> buttons = new List<(string, UIButton)>();

    #region Helpers
    /// <summary>
    /// The tag is set first, and SetParent keeps local values, so x, y and z are relative to the
    /// parent when there is one.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The object is made inactive so it stays out of play until a manager copies it.
    /// </summary>
    static GameObject Prefab(string name, string tag = null)
    {
        var go = Obj(name, null, 0, 0, 0, tag);
        go.SetActive(false);
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        // Every box made here is a trigger, not a solid collider.
        box.center = center; box.size = size; box.isTrigger = true;
        return box;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var c = go.AddComponent<T>();
        // When set is given, it fills the new component's fields, as the Inspector would.
        set?.Invoke(c);
        return c;
    }

    // Active and stopped, as a prefab asset is: ParticleManager pools by Stop, not SetActive.
    static ParticleSystem Particle(string name, GameObject parent = null, float duration = 1)
    {
        // Duration defaults to 1 s.
        return Add<ParticleSystem>(Obj(name, parent), p => p.duration = duration);
    }

    static AudioClip[] Clips<E>(float length) where E : Enum
    {
        // One clip is made per enum name, in the order Enum.GetNames returns them, which is by
        // value. AudioManager indexes clips by (int)enum, so the two agree when the values run 0,
        // 1, 2 and so on. The "Rocket" clip always lasts 1 s, whatever length is passed.
        return Enum.GetNames(typeof(E)).Select(n => new AudioClip(n, n == "Rocket" ? 1 : length)).ToArray();
    }

    static Animation Anim(GameObject go, params string[] clips)
    {
        // Every Animation gets a 0.5 s "Default" clip, and each named clip added after it lasts 1
        // s.
        var anim = Add<Animation>(go, a => a.clip = new AnimationClip("Default", 0.5f));
        foreach (var c in clips) anim.AddClip(new AnimationClip(c, 1), c);
        return anim;
    }

    // A DeathZone-tagged child that CharacterInteraction reacts to.
    static void Deadly(GameObject go, Vector3 center, Vector3 size) { Box(Obj("DeathZone", go, tag: "DeathZone"), center, size); }

    static GameObject Lanes(string name, GameObject parent, float y, float z, out GameObject left, out GameObject middle, out GameObject right)
    {
        // The three markers sit one column distance apart at x = -d, 0 and +d, at height y, inside
        // a group placed at z.
        var go = Obj(name, parent, 0, 0, z);
        left = Obj("Left", go, -StaticVariables.columnDistance, y);
        middle = Obj("Middle", go, 0, y);
        right = Obj("Right", go, StaticVariables.columnDistance, y);
        return go;
    }
    #endregion

    public static void Build()
    {
        // buttons is static and each build adds to it, so it is cleared to avoid duplicates when
        // the scene is built again.
        buttons.Clear();
        // The screen is portrait. Host takes its swipe and touch start points from the middle of
        // it.
        Screen.width = 540; Screen.height = 960;

        // Awake follows creation order: these come before LevelMaster.
        Add<AudioManager>(Obj("AudioManager"), a =>
        {
            a.sfxClips = Clips<SFX2DEnum>(0.5f);
            a.loopClips = Clips<LoopSFX2DEnum>(2);
            a.bgmClips = Clips<BGMEnum>(60);
        });
        Add<ScoreCalculator>(Obj("ScoreCalculator"));
        Add<HighScoreManager>(Obj("HighScoreManager"));
        BuildUI();
        var cameras = Add<CameraManager>(Obj("CameraManager"));
        // The start camera sits at (0, 8, -10) and looks at the origin.
        cameras.startCam = MakeCamera("StartCamera", null, 0, 8, -10);
        // The runner is built before BuildManagers because HomingMissileManager takes it as its
        // launch point.
        BuildRunner(cameras);

        Add<GlobalCoinAnimation>(Obj("GlobalCoinAnimation"));
        Add<Utilities>(Obj("Utilities"));
        Add<ParticleManager>(Obj("ParticleManager"), p =>
            p.particleTypes = Enum.GetNames(typeof(ParticleEnum)).Select(n => Particle(n)).ToArray());
        BuildManagers();
        BuildPlatforms();
        // LevelMaster is added last, after everything it may look for exists.
        Add<LevelMaster>(Obj("LevelMaster"));
    }

    static Camera MakeCamera(string name, GameObject parent, float x, float y, float z)
    {
        // Every camera is tagged MainCamera. A child camera looks one unit above its parent, and a
        // camera with no parent looks at the origin.
        var cam = Add<Camera>(Obj(name, parent, x, y, z, "MainCamera"));
        cam.transform.LookAt(parent == null ? Vector3.zero : parent.transform.position + Vector3.up);
        return cam;
    }

    static void BuildRunner(CameraManager cameras)
    {
        // The Player tag is how Host.ScreenText finds the runner.
        runner = Obj("Runner", null, 0, 0, 2, "Player");
        // A height of 2 with its center at y = 1 puts the bottom of the capsule at the runner's
        // feet.
        Add<CharacterController>(runner, c => { c.height = 2; c.center = new Vector3(0, 1, 0); });
        var animator = Add<Animator>(runner);
        Add<CharacterMovement>(runner, m => m.charAnimator = animator);
        // Made before CharacterInteraction, so its Start has run when CharacterInteraction turns it off.
        var homingArea = Obj("HomingMissileArea", runner);
        Add<CharacterHomingMissileArea>(homingArea);
        var interaction = Add<CharacterInteraction>(runner);
        var shooting = Add<CharacterShooting>(runner);
        // Bullets start one unit up and one unit ahead of the runner.
        shooting.bulletSpawnPoint = Obj("BulletSpawnPoint", runner, 0, 1, 1);

        var model = Obj("Model", runner);
        var normal = new Material { name = "Normal" };
        Add<Renderer>(model, r => r.material = normal);
        var magnet = Obj("MagnetArea", runner);
        // The magnet is a trigger sphere of radius 8 centred one unit up.
        Add<SphereCollider>(magnet, s => { s.isTrigger = true; s.radius = 8; s.center = new Vector3(0, 1, 0); });
        Add<CharacterMagnetArea>(magnet);
        var magnetParticles = new[] { Particle("MagnetParticleA", magnet, 20), Particle("MagnetParticleB", magnet, 20) };
        // The magnet particles run for 20 s, and their renderers start disabled.
        foreach (var p in magnetParticles) Add<Renderer>(p.gameObject, r => r.enabled = false);
        var booster = Obj("BoosterParticle", runner);
        booster.SetActive(false);

        interaction.characterModel = model;
        interaction.characterMagnetArea = magnet;
        interaction.characterHomingMissileArea = homingArea;
        interaction.characterMagnetParticles = magnetParticles;
        interaction.normalMaterial = normal;
        interaction.invisibleMaterial = new Material { name = "Invisible" };
        interaction.coinParticle = Particle("CoinParticle", runner, 0.5f);
        interaction.charAnimator = animator;
        interaction.boosterParticle = booster;

        // Trails far enough behind to take only what the runner has passed, flying coins included.
        var destroyer = Obj("Destroyer", runner, 0, 0, -30);
        // The box is 60 wide, 40 tall and 2 deep, centred 10 up. Sitting 30 behind the runner, it
        // spans x from -30 to 30 and y from -10 to 30.
        Box(destroyer, new Vector3(0, 10, 0), new Vector3(60, 40, 2));
        Add<Destroyer>(destroyer);

        cameras.playerCam = MakeCamera("PlayerCamera", runner, 0, 5, -8);
        // The player camera trails behind and above at (0, 5, -8). The dead camera sits in front
        // at (0, 3, 6) and looks back at the runner, and it carries the Twirl and Vortex effects.
        cameras.deadCam = MakeCamera("DeadCamera", runner, 0, 3, 6);
        Add<Twirl>(cameras.deadCam.gameObject);
        Add<Vortex>(cameras.deadCam.gameObject);
    }

    #region UI
    static UIPanel Panel(string name, GameObject ui, params string[] clips)
    {
        var panel = Add<UIPanel>(Obj(name, ui));
        // "Default" is filtered out because Anim already adds a clip by that name. Passing only
        // "Default", as HighScorePanel does, still gives the panel an Animation.
        if (clips.Length > 0) Anim(panel.gameObject, clips.Where(c => c != "Default").ToArray());
        return panel;
    }

    static UILabel Label(string name, UIPanel panel, string text = "")
    {
        return Add<UILabel>(Obj(name, panel.gameObject), l => l.text = text);
    }

    static GameObject Button(string name, GameObject panel, Action onClick)
    {
        // The object is named name + "Button", but it is registered under the short name.
        // ScreenText strips "Button" again, so the printed name matches what Click takes.
        var button = Add<UIButton>(Obj(name + "Button", panel), b => b.onClick = onClick);
        buttons.Add((name, button));
        return button.gameObject;
    }

    static void BuildUI()
    {
        // Every panel is a child of this UIManager object, which is what ScreenText searches.
        var ui = Obj("UI");
        var m = Add<UIManager>(ui);
        m.scorePanel = Panel("ScorePanel", ui);
        m.scoreLabel = Label("Score", m.scorePanel, "0");
        m.coinLabel = Label("Coins", m.scorePanel, "0");
        m.multLabel = Label("Multiplier", m.scorePanel, "x1");
        Button("Pause", m.scorePanel.gameObject, m.PauseButtonPressed);

        m.inventoryPanel = Panel("InventoryPanel", ui);
        m.totalMissileLabel = Label("Missiles", m.inventoryPanel, "0");
        Button("Missile", m.inventoryPanel.gameObject, m.MissileClicked);
        // The cooldown tween shrinks the sprite from full scale to zero.
        m.cooldownSprite = Add<TweenScale>(Obj("Cooldown", m.inventoryPanel.gameObject), t => { t.from = Vector3.one; t.to = Vector3.zero; });

        m.startScreenPanel = Panel("StartScreen", ui, "StartScreenAnim");
        Label("Title", m.startScreenPanel, "Tap Start to run");
        Button("Start", m.startScreenPanel.gameObject, m.StartLevel);
        Button("HighScore", m.startScreenPanel.gameObject, m.HighScoreButtonPressed);
        Button("Tutorial", m.startScreenPanel.gameObject, m.EnableTutorialPressed);

        m.deathScreenPanel = Panel("DeathScreen", ui, "Default", "DeathScreenAnim");
        m.deadLabel = Label("Dead", m.deathScreenPanel);
        Button("Restart", m.deathScreenPanel.gameObject, m.RestartButtonPressed);
        Button("HighScore", m.deathScreenPanel.gameObject, m.HighScoreButtonPressed);
        Button("Quit", m.deathScreenPanel.gameObject, m.QuitButtonPressed);

        m.pauseScreenPanel = Panel("PauseScreen", ui);
        Label("Paused", m.pauseScreenPanel, "Paused");
        Button("Resume", m.pauseScreenPanel.gameObject, m.ResumeButtonPressed);
        Button("Quit", m.pauseScreenPanel.gameObject, m.QuitButtonPressed);

        m.countDownPanel = Panel("CountDown", ui);
        m.countDownLabel = Label("CountDown", m.countDownPanel);

        m.highScorePanel = Panel("HighScorePanel", ui, "Default");
        m.highScoreLabel = Label("HighScores", m.highScorePanel);
        m.coinsLabel = Label("HighCoins", m.highScorePanel);
        m.yourScore = Label("YourScore", m.highScorePanel);
        Add<PlayAnimationOnEnable>(m.highScorePanel.gameObject);
        var close = Add<DeactiveSelf>(m.highScorePanel.gameObject);
        // Close calls DeactiveSelf.InactiveThis on the high score panel itself.
        Button("Close", m.highScorePanel.gameObject, close.InactiveThis);

        m.overlayAllPanel = Panel("OverlayAll", ui, "Default");
        Add<PlayAnimationOnEnable>(m.overlayAllPanel.gameObject);
        // When the overlay is enabled, it plays its animation and the Swish sound.
        Add<Play2DSFX>(m.overlayAllPanel.gameObject, p => p.sfxEnum = SFX2DEnum.Swish);

        // Always active; faded out until a tutorial shows.
        var tutorial = Add<UIPanel>(Obj("TutorialPanel", ui), p => p.alpha = 0);
        m.tutUI = Add<TutorialUI>(tutorial.gameObject);
        m.tutUI.basicControl = Label("BasicControl", tutorial, "Swipe left or right to change lanes, up to jump, down to slide").gameObject;
        m.tutUI.missile = Label("Missile", tutorial, "Tap the missile button to destroy crates ahead").gameObject;
        m.tutUI.cars = Label("Cars", tutorial, "Shoot the thieves and dodge the cars").gameObject;
        // OK is registered like the other buttons, but Click cannot reach it while the panel's
        // alpha is 0.
        m.tutUI.okButton = Button("OK", tutorial.gameObject, m.tutUI.CloseUI);
    }
    #endregion

    #region Prefabs
    static GameObject CoinHolder(string name, int coins)
    {
        var holder = Prefab(name, "CoinHolderStandalone");
        // The holder gets a trigger half a unit on each side.
        Box(holder, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        Add<CoinHolder>(holder);
        // Coins sit 2 units apart at height 1, so FiveCoins spans z from 0 to 8.
        for (int i = 0; i < coins; i++) Coin(holder, i * 2);
        return holder;
    }

    static void Coin(GameObject holder, float z)
    {
        var coin = Obj("Coin", holder, 0, 1, z, "Coin");
        Box(coin, Vector3.zero, Vector3.one);
        Add<Coin>(coin);
    }

    // A blocker: its root is what bullets, missiles and the Destroyer see; its child kills.
    static GameObject Blocker(string name, string tag, float bottom, float top, float width = 2.5f)
    {
        var go = Prefab(name, tag);
        // The root box and the deadly child share one box that runs from bottom to top. For
        // example, Bar (1.2 to 4) is centred at y 2.6 and is 2.8 tall, leaving the space below 1.2
        // open, while Hurdle (0 to 1) is centred at 0.5 and is 1 tall.
        var center = new Vector3(0, (bottom + top) / 2, 0);
        var size = new Vector3(width, top - bottom, 1.5f);
        Box(go, center, size);
        Deadly(go, center, size);
        return go;
    }

    static void BuildManagers()
    {
        Add<TextMeshManager>(Obj("TextMeshManager"), t =>
        {
            t.textPrefab = Prefab("FloatingText");
            // The floating text prefab carries a TextMesh, which Host lists as "Texts". It
            // deactivates after its timed type and faces the camera.
            Add<TextMesh>(t.textPrefab);
            Add<DeactivateAfterSeconds>(t.textPrefab, d => d.objectEnum = DeactivateAfterSecondsEnum.Text);
            Add<LookAtCam>(t.textPrefab);
        });
        Add<BulletManager>(Obj("BulletManager"), b =>
        {
            b.bulletPrefab = Prefab("Bullet", "Bullet");
            Box(b.bulletPrefab, Vector3.zero, new Vector3(0.3f, 0.3f, 1));
            // The bullet's trail lasts 0.2 s, and the Bullet script is given that trail.
            var trail = Add<TrailRenderer>(b.bulletPrefab, r => r.time = 0.2f);
            Add<Bullet>(b.bulletPrefab, x => x.trailRenderer = trail);
            Add<DeactivateAfterSeconds>(b.bulletPrefab, d => d.objectEnum = DeactivateAfterSecondsEnum.Bullet);
        });
        Add<HomingMissileManager>(Obj("HomingMissileManager"), h =>
        {
            h.launchPoint = runner;
            h.missilePrefab = Prefab("Missile", "Missile");
            Add<SphereCollider>(h.missilePrefab, s => s.isTrigger = true);
            Add<Missile>(h.missilePrefab);
            Add<DeactivateAfterSeconds>(h.missilePrefab, d => d.objectEnum = DeactivateAfterSecondsEnum.Missile);
        });
        Add<CoinHolderManager>(Obj("CoinHolderManager"), c =>
            c.coinHolderTypes = new[] { CoinHolder("OneCoin", 1), CoinHolder("ThreeCoins", 3), CoinHolder("FiveCoins", 5) });
        // One power-up prefab is made for each PowerUpEnum value and named after it, each with a
        // 1.5 unit trigger centred half a unit up. CoinHolderManager and PowerUpManager copy from
        // these arrays.
        powerUps = Enum.GetValues(typeof(PowerUpEnum)).Cast<PowerUpEnum>().Select(e =>
        {
            var p = Prefab(e + "PowerUp", "PowerUp");
            Box(p, new Vector3(0, 0.5f, 0), new Vector3(1.5f, 1.5f, 1.5f));
            Add<GetPowerUp>(p, g => g.powerUpEnum = e);
            Add<RotateGlobally>(p);
            return p;
        }).ToArray();
        Add<PowerUpManager>(Obj("PowerUpManager"), p => p.powerUpTypes = powerUps);

        Add<ObstacleManager>(Obj("ObstacleManager"), o =>
        {
            o.fullBlockers = new[] { Blocker("Wall", "ObstaclesIndestructible", 0, 4) };
            var barrel = Blocker("Barrel", "ObstaclesDestructibleBullet", 0, 1);
            Add<ObstacleDestructibleBullet>(barrel, d => d.obstacleType = ObstacleDestructibleEnum.ObjectDestructibleBullet);
            var crate = Blocker("Crate", "ObstaclesDestructibleMissile", 0, 1);
            Add<ObstacleDestructibleMissile>(crate);
            // The crate holds one coin in a holder one unit up, which ObjectHasCoinHolder links to
            // the crate.
            var crateCoins = Obj("CrateCoins", crate, 0, 1);
            Add<CoinHolder>(crateCoins);
            Coin(crateCoins, 0);
            Add<ObjectHasCoinHolder>(crate, h => h.coinHolder = new[] { crateCoins });
            // Barrel and crate count as half blockers alongside Hurdle and Bar. Both are one unit
            // tall, but a bullet can destroy the barrel and a missile can destroy the crate.
            o.halfBlockers = new[] { Blocker("Hurdle", "ObstaclesIndestructible", 0, 1), Blocker("Bar", "ObstaclesIndestructible", 1.2f, 4), barrel, crate };

            // Blocks two of the three lanes; its root only marks it for the Destroyer.
            var twoLane = Prefab("TwoLaneBlocker", "ObstaclesIndestructible");
            // The root carries only a tiny 0.2 trigger near the ground.
            Box(twoLane, new Vector3(0, 0.1f, 0), new Vector3(0.2f, 0.2f, 0.2f));
            var wall = Obj("Wall", twoLane);
            // The deadly zone is on the Wall child: 5.5 wide and 4 tall, centred 2 up.
            Deadly(wall, new Vector3(0, 2, 0), new Vector3(5.5f, 4, 1.5f));
            Add<ObstacleTwoLane>(twoLane, t =>
            {
                t.obstacle = wall;
                // The two placements sit 1.5 either side of the root. Host.Ahead reads the wall's
                // x to split the blocker across two lanes.
                t.positions = new[] { Obj("LeftPair", twoLane, -1.5f).transform, Obj("RightPair", twoLane, 1.5f).transform };
            });
            o.multiLaneBlockers = new[] { twoLane };
        });

        Add<CarManager>(Obj("CarManager"), c =>
        {
            var car = Prefab("Car", "ObstaclesIndestructible");
            // The car's trigger and its death zone share one box: 2.5 wide, 2 tall and 4 long,
            // centred 1 up.
            Box(car, new Vector3(0, 1, 0), new Vector3(2.5f, 2, 4));
            var moving = Add<MovingObstacle>(car);
            Add<DeathZone>(Obj("CarDeathZone", car), d => Box(d.gameObject, new Vector3(0, 1, 0), new Vector3(2.5f, 2, 4)));
            var detector = Obj("PlayerDetector", car, 0, 0, -40);
            Box(detector, new Vector3(0, 10, 0), new Vector3(12, 20, 2));
            // A wide trigger sits 40 units back along the car's own z. PlayerDetector is given the
            // car's MovingObstacle and the method name StartMoving to call.
            Add<PlayerDetector>(detector, p => { p.notifiedScript = moving; p.methodToCall = "StartMoving"; });
            c.carsType = new[] { car };
        });
        Add<MonsterManager>(Obj("MonsterManager"), mm =>
        {
            var thief = Blocker("RobotThief", "ObstaclesDestructibleBullet", 0, 2.5f);
            // The thief is 2.5 tall, a bullet can destroy it, and it is tagged like the barrel.
            Add<ObstacleDestructibleBullet>(thief, d => d.obstacleType = ObstacleDestructibleEnum.RobotThief);
            mm.monsterTypes = new[] { thief };
        });
    }
    #endregion

    #region Platforms
    static GameObject Platform(string name, LightMapEnum lightMap, float length, Vector3 exit, float exitYaw, bool prefab = true)
    {
        // The first platform is built live rather than as an inactive prefab, so it is in play
        // from the start.
        var p = prefab ? Prefab(name, "Platform") : Obj(name, null, 0, 0, 0, "Platform");
        // A trigger across the far end only, so the Destroyer takes the platform once all of it is passed.
        Box(p, new Vector3(exit.x, 1, exit.z) - Quaternion.Euler(0, exitYaw, 0) * new Vector3(0, 0, 0.5f), exitYaw == 0 ? new Vector3(10, 2, 1) : new Vector3(1, 2, 10));
        Add<LightmapAssigner>(p, l => l.lightMapEnum = lightMap);
        Add<StaticBatchCombine>(p);
        Add<Renderer>(Obj("Ground", p, 0, 0, length / 2));
        // NextSpawn is a wide trigger one unit in from the platform's start.
        Box(Obj("NextSpawn", p, 0, 0, 1, "NextSpawn"), new Vector3(0, 10, 0), new Vector3(12, 20, 2));
        var spawn = Obj("SpawnPoint", p, exit.x, exit.y, exit.z);
        // The spawn point carries the exit's position and facing, and PlatformInformation receives
        // it as spawnTrigger.
        spawn.transform.localRotation = Quaternion.Euler(0, exitYaw, 0);
        Add<PlatformInformation>(p, i => i.spawnTrigger = spawn);
        Add<PowerUpTrigger>(Lanes("PowerUpTrigger", p, 0, length / 2, out var l, out var m, out var r), t =>
        { t.leftPosition = l; t.middlePosition = m; t.rightPosition = r; });
        // Flying coin markers sit one unit below the flying height, halfway along the platform,
        // like the power-up markers.
        Add<FlyingCoinTrigger>(Lanes("FlyingCoinTrigger", p, StaticVariables.yFlyingPosition - 1, length / 2, out l, out m, out r), t =>
        { t.leftPosition = l.transform; t.middlePosition = m.transform; t.rightPosition = r.transform; });
        return p;
    }

    static void Tutorial(GameObject platform, TutorialEnum tutorial, float z)
    {
        var t = Obj(tutorial + "Tutorial", platform, 0, 0, z);
        // Each tutorial trigger is a wall 12 wide and 20 tall across the track at the given z.
        Box(t, new Vector3(0, 10, 0), new Vector3(12, 20, 2));
        Add<TutorialTrigger>(t, x => x.tutEnum = tutorial);
    }

    static void Rows(GameObject platform, ObstacleTriggerParentEnum kind, params float[] zs)
    {
        var group = Obj("Obstacles", platform);
        // Each z gets its own row of three lane markers with an ObstaclesTrigger. The group's kind
        // decides how its rows are used.
        foreach (var z in zs)
            Add<ObstaclesTrigger>(Lanes("Row", group, 0, z, out var l, out var m, out var r), t =>
            { t.leftPosition = l; t.middlePosition = m; t.rightPosition = r; });
        Add<ObstaclesTriggerGroup>(group, g => g.obstacleTriggerParentEnum = kind);
    }

    static GameObject Turn(string name, RotatorType type, LightMapEnum lightMap)
    {
        // side is -1 for a left turn and +1 for a right turn. A right turn is 12 long and exits at
        // (5, 0, 6) facing +x; a left turn mirrors it.
        float side = type == RotatorType.RotateLeft ? -1 : 1;
        var p = Platform(name, lightMap, 12, new Vector3(5 * side, 0, 6), 90 * side);
        // The rotate trigger sits just past the start. It is given the turn's centre at (0, 0, 6)
        // and the exit point as its end point.
        var rotate = Obj("RotateTrigger", p, 0, 0, 0.5f);
        Box(rotate, new Vector3(0, 10, 0), new Vector3(12, 20, 1));
        Add<RotateTrigger>(rotate, t =>
        {
            t.rotatorType = type;
            t.columnWhenEnter = ColumnPosition.Middle;
            t.middlePoint = Obj("MiddlePoint", p, 0, 0, 6);
            t.endPoint = Obj("EndPoint", p, 5 * side, 0, 6);
        });
        return p;
    }

    static void BuildPlatforms()
    {
        var forward = new Vector3(0, 0, PlatformLength);
        firstPlatform = Platform("FirstPlatform", LightMapEnum.Platform1, PlatformLength, forward, 0, false);
        // The basic-control tutorial sits 25 units into the first platform.
        Tutorial(firstPlatform, TutorialEnum.BasicControl, 25);

        var straight = Platform("StraightPlatform", LightMapEnum.Platform2, PlatformLength, forward, 0);
        // The straight platform has random obstacle rows at z 20 and 45, and its missile tutorial
        // sits at z 3.
        Rows(straight, ObstacleTriggerParentEnum.ChildrenRandom, 20, 45);
        Tutorial(straight, TutorialEnum.Missile, 3);

        var moving = Platform("MovingObstaclePlatform", LightMapEnum.Platform3, PlatformLength, forward, 0);
        Rows(moving, ObstacleTriggerParentEnum.ChildrenMovingObstacle, 35);
        Box(Obj("ShootActivation", moving, 0, 0, 2, "ShootActivation"), new Vector3(0, 10, 0), new Vector3(12, 20, 1));
        // Shooting is switched on 2 units in and off 2 units before the end, at z 58. The
        // moving-obstacle row between them is at z 35.
        Box(Obj("ShootDeactivation", moving, 0, 0, PlatformLength - 2, "ShootDeactivation"), new Vector3(0, 10, 0), new Vector3(12, 20, 1));
        Tutorial(moving, TutorialEnum.Cars, 3);

        // SpawnPlatform gets one prefab of each kind. Each turn is built through Turn, so it
        // carries its own rotate trigger.
        Add<SpawnPlatform>(Obj("SpawnPlatform"), s =>
        {
            s.firstPlatform = firstPlatform;
            s.straightPlatforms = new[] { straight };
            s.movingObstaclePlatforms = new[] { moving };
            s.leftTurnPlatforms = new[] { Turn("LeftTurnPlatform", RotatorType.RotateLeft, LightMapEnum.Platform4) };
            s.rightTurnPlatforms = new[] { Turn("RightTurnPlatform", RotatorType.RotateRight, LightMapEnum.Platform5) };
        });
    }
    #endregion
}
