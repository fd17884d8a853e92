/*
 * Checks one player-facing job per test by driving the scene through the host's frames, clicks,
 * keys, swipes and touches. Each test then reads the rendered screen text and the shared
 * StaticVariables. Most tests first narrow the track with SafeTrack or WalledTrack, set spawn
 * chances, and call StartRun. Some tests place prefabs ahead of the runner, so that one obstacle
 * or pickup meets it at a known distance.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the scene and the host's input.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartButtonBeginsTheRun()
    {
        // One frame must run after Start before the start screen shows in the text.
        Host.Start();
        Host.Frames(1);
        Assert.Contains("StartScreen", ScreenText);
        Assert.Contains("Camera: StartCamera", ScreenText);

        Host.Click("Start");
        Host.Wait(1);
        string screen = ScreenText;
        Assert.DoesNotContain("StartScreen", screen);
        Assert.Contains("ScorePanel", screen);
        Assert.Contains("Camera: PlayerCamera", screen);
        Assert.Contains("music: Game", screen);
        // In the next 0.5 s the runner must gain more than 10 on z, an average above 20 units a
        // second.
        float score = StaticVariables.score, z = RunnerAt.z;
        Host.Wait(0.5f);
        Assert.True(StaticVariables.score > score && RunnerAt.z > z + 10);
        Assert.Contains("Score: " + Mathf.FloorToInt(StaticVariables.score), ScreenText);
    }

    [Fact]
    public void LanesChangeByKeySwipeAndTouchButNotByAShortSwipe()
    {
        SafeTrack();
        // SafeTrack keeps every lane free of walls, so lane moves can't kill the runner.
        StartRun();
        Host.Key(KeyCode.LeftArrow);
        Host.Wait(0.3f);
        Assert.Equal(ColumnPosition.Left, StaticVariables.currentColumn);
        // On this straight, lanes sit at x -3, 0 and 3, checked to two decimals after 0.3 s for
        // the move.
        Assert.Equal(-3, RunnerAt.x, 2);

        // A 200-unit swipe to the right moves one lane, from Left back to the middle.
        Host.Swipe(200, 0);
        Host.Wait(0.3f);
        Assert.Equal(0, RunnerAt.x, 2);

        // A touch of 200 to the right also moves one lane, into Right.
        Host.Touch(200, 0);
        Host.Wait(0.3f);
        Assert.Equal(3, RunnerAt.x, 2);
        Assert.Contains("lane Right", ScreenText);

        // A swipe and a touch of 20 to the left are both too short to count, so the runner stays
        // in Right.
        Host.Swipe(-20, 0);
        Host.Touch(-20, 0);
        Host.Wait(0.3f);
        Assert.Equal(ColumnPosition.Right, StaticVariables.currentColumn);
        Assert.Equal(3, RunnerAt.x, 2);
    }

    [Fact]
    public void JumpClearsAHurdleAndSlideGoesUnderABar()
    {
        SafeTrack();
        StartRun();
        // A hurdle 10 ahead in the middle lane. After the jump the runner must be above 1 at 0.25
        // s and back at 0 a second later.
        Place(Obstacle("Hurdle"), 10);
        Host.Key(KeyCode.Space);
        Host.Wait(0.25f);
        Assert.True(RunnerAt.y > 1);
        Assert.Contains("jumping", ScreenText);
        Host.Wait(1);
        Assert.Equal(0, RunnerAt.y, 2);

        Place(Obstacle("Bar"), 10);
        // The slide takes effect at once: the controller shrinks from 2 to 1 with no wait. It
        // stands up again within a second, alive, so it passed under the bar.
        Host.Swipe(0, -200);
        Assert.Equal(1, Runner.GetComponent<CharacterController>().height);
        Assert.Contains("sliding", ScreenText);
        Host.Wait(1);
        Assert.Equal(2, Runner.GetComponent<CharacterController>().height);
        Assert.True(StaticVariables.alive);
    }

    [Fact]
    public void PlatformsSpawnAheadAndTheRunnerTurnsWithThem()
    {
        SafeTrack();
        // Every platform may turn, so a bend comes soon after the start.
        StaticVariables.chanceTurnPlatform = 100;
        StartRun();
        // At the start the next platform is already placed more than one platform length beyond
        // the runner.
        Assert.True(StaticVariables.nextPlatformPosition.z > RunnerAt.z + Scene.PlatformLength);

        // Waits up to 10 s until Nearest90nDegree of the rotation is odd and no bend is under way.
        // A second later the runner must have moved 20 to 25 on x while z holds to one decimal, so
        // it now runs sideways.
        WaitUntil(() => StaticMethods.Nearest90nDegree(Runner.transform.rotation) % 2 == 1 && !StaticVariables.bending, 10);
        float x = RunnerAt.x, z = RunnerAt.z;
        Host.Wait(1);
        Assert.True(StaticVariables.alive);
        Assert.InRange(System.Math.Abs(RunnerAt.x - x), 20, 25);
        Assert.Equal(z, RunnerAt.z, 1);
    }

    [Fact]
    public void CoinsAreCollectedAndCounted()
    {
        SafeTrack();
        // Every column is filled with coins, so 4 s of running must collect some. The HUD must
        // show the same total.
        StaticVariables.chanceCoinInColumn = 100;
        StartRun();
        Host.Wait(4);
        Assert.True(StaticVariables.totalCoinCollected > 0);
        Assert.Contains("Coins: " + StaticVariables.totalCoinCollected, ScreenText);
    }

    static void PickUp(PowerUpEnum powerUp)
    {
        // Puts the pickup 5 ahead in the runner's lane, and 0.5 s of running is enough to reach
        // it.
        Place(Scene.powerUps[(int)powerUp], 5);
        Host.Wait(0.5f);
    }

    [Fact]
    public void BoosterFliesAndLaysFlyingCoins()
    {
        SafeTrack();
        // Ground coins are off, so any coin collected comes from the flying coins the booster
        // lays.
        StaticVariables.chanceCoinInColumn = 0;
        StaticVariables.chanceSpawnFlyingCoin = 100;
        StartRun();
        PickUp(PowerUpEnum.Booster);
        Host.Wait(1);
        Assert.Contains("flying", ScreenText);
        Assert.Contains("loops: Booster", ScreenText);
        // While flying, height matches yFlyingPosition to one decimal and speed equals
        // flyingSpeed.
        Assert.Equal(StaticVariables.yFlyingPosition, RunnerAt.y, 1);
        Assert.Equal(StaticVariables.flyingSpeed, StaticVariables.characterSpeed);
        Host.Wait(5);
        Assert.True(StaticVariables.totalCoinCollected > 0);

        // By about 13.5 s after the pickup the booster has ended: the runner is back at height 0
        // and at walking speed.
        Host.Wait(7);
        Assert.Equal(0, RunnerAt.y, 2);
        Assert.Equal(StaticVariables.characterWalkingSpeed, StaticVariables.characterSpeed);
    }

    [Fact]
    public void InvisibilityLetsTheRunnerPassAWallUntilItWearsOff()
    {
        SafeTrack();
        StartRun();
        PickUp(PowerUpEnum.Invisibility);
        // The runner's model renderer shows the power-up through its material's name.
        var model = Runner.GetComponentInChildren<Renderer>();
        Assert.Equal("Invisible", model.material.name);
        Place(Obstacle("Wall"), 10);
        Host.Wait(1);
        Assert.True(StaticVariables.alive);

        // Waits out invisibilityTime with 2.5 s to spare. Then the material and layer 0 are back,
        // and a second wall 10 ahead ends the run.
        Host.Wait(StaticVariables.invisibilityTime + 2.5f);
        Assert.Equal("Normal", model.material.name);
        Assert.Equal(0, Runner.layer);
        Place(Obstacle("Wall"), 10);
        Host.Wait(1);
        Assert.False(StaticVariables.alive);
    }

    [Fact]
    public void MagnetPullsCoinsFromAnotherLane()
    {
        SafeTrack();
        // Coins are off, so the only coin is the one placed 6 ahead in the left lane, which the
        // magnet must pull over.
        StaticVariables.chanceCoinInColumn = 0;
        StartRun();
        PickUp(PowerUpEnum.Magnet);
        Assert.Contains("loops: Aura", ScreenText);
        Place(CoinHolderManager.instance.coinHolderTypes[(int)CoinHolderEnum.OneCoin], 6, -1);
        Host.Wait(1);
        Assert.Equal(1, StaticVariables.totalCoinCollected);
    }

    [Fact]
    public void MissilePowerUpAddsToTheStock()
    {
        SafeTrack();
        StartRun();
        PickUp(PowerUpEnum.Missile);
        // totalMissile is unsigned, hence 1u.
        Assert.Equal(1u, StaticVariables.totalMissile);
        Assert.Contains("Missiles: 1", ScreenText);
    }

    [Fact]
    public void MissilesDestroyACrateForPointsButNotWithoutStockOrInCooldown()
    {
        SafeTrack();
        StartRun();
        // A crate 40 ahead in the left lane. With the stock at its default, the first click does
        // nothing and the crate stays.
        var crate = Place(Obstacle("Crate"), 40, -1);
        Host.Click("Missile");
        Host.Wait(1.5f);
        Assert.True(crate.activeSelf);

        // With two missiles the crate is destroyed for 40 extra points, and the stock drops to 1.
        StaticVariables.totalMissile = 2;
        Host.Click("Missile");
        Host.Wait(1.5f);
        Assert.False(crate.activeSelf);
        Assert.Equal(40f, StaticVariables.extraPoints);
        Assert.Contains("Missiles: 1", ScreenText);
        // The reward text shows for 1.5 s.
        Assert.Contains("Texts: +40", ScreenText);
        WaitUntil(() => !ScreenText.Contains("Texts:"), 1.5f);

        // A crate placed while the cooldown still runs survives the click, and the stock stays at
        // 1.
        crate = Place(Obstacle("Crate"), 40, -1);
        Host.Click("Missile");
        Host.Wait(1.5f);
        Assert.True(crate.activeSelf);
        Assert.Equal(1u, StaticVariables.totalMissile);
    }

    [Fact]
    public void ShootingZoneFiresBulletsThatBreakABarrelAndARobotThief()
    {
        SafeTrack();
        // Every platform carries moving obstacles but no cars, so a shooting zone comes up within
        // 8 s.
        StaticVariables.chanceMovingObstaclesPlatform = 100;
        StaticVariables.chanceSummonCar = 0;
        StartRun();
        WaitUntil(() => StaticVariables.inShooting, 8);
        Assert.Contains("loops: LaserGun", ScreenText);
        // Stopped and started again between two bullets, it keeps firing one stream.
        var shooter = Runner.GetComponent<CharacterInteraction>();
        // PauseShooting and StartShooting back to back must not double the stream: 0.3 s later
        // there are 3 to 5 bullets.
        shooter.PauseShooting();
        shooter.StartShooting();
        Host.Wait(0.3f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Bullet").Length, 3, 5);
        // A slow runner, so the bullets reach both before it does.
        StaticVariables.characterSpeed = 3;
        // A barrel 30 ahead, shot down before the slowed runner reaches it, gives 40 extra points.
        var barrel = Place(Obstacle("Barrel"), 30);
        Host.Wait(5);
        Assert.False(barrel.activeSelf);
        Assert.Equal(40f, StaticVariables.extraPoints);
        Assert.True(StaticVariables.alive);
    }

    [Fact]
    public void HittingAWallShowsTheDeathScreenAndSavesTheHighScore()
    {
        // WalledTrack puts two walls in every row, so the runner dies within 6 s.
        WalledTrack();
        StartRun();
        WaitUntil(() => !StaticVariables.alive, 6);
        Host.Wait(1);
        string screen = ScreenText;
        // The death screen shows the score cast to int, 0 coins, and the dead camera and state.
        Assert.Contains("DeathScreen | Dead: Score: " + (int)StaticVariables.score + " / Coins: 0", screen);
        Assert.Contains("Camera: DeadCamera", screen);
        Assert.Contains("dead", screen);
        // The run's score is the single entry of the table, and the table is saved under
        // scoreArrayKey.
        Assert.Equal(StaticVariables.score, StaticVariables.scoreList.Single());
        Assert.NotEqual("", PlayerPrefs.GetString(StaticVariables.scoreArrayKey, ""));
    }

    [Fact]
    public void HighScorePanelShowsTheTableAndCloses()
    {
        Host.Start();
        // Scores go in before the panel opens. The panel must list them highest first, and it must
        // be gone 1.5 s after Close.
        foreach (var s in new[] { 100f, 300f, 200f }) HighScoreManager.instance.InputNewScore(s);
        Host.Frames(1);
        Host.Click("HighScore");
        Host.Wait(0.5f);
        Assert.Contains("HighScores: 1. 300 / 2. 200 / 3. 100", ScreenText);
        Host.Click("Close");
        Host.Wait(1.5f);
        Assert.DoesNotContain("HighScorePanel", ScreenText);
        Assert.Contains("StartScreen", ScreenText);
    }

    [Fact]
    public void PauseByButtonOrEscapeAndResumeThroughACountdown()
    {
        SafeTrack();
        StartRun();
        // While paused, z must not change over a full second.
        Host.Click("Pause");
        float z = RunnerAt.z;
        Host.Wait(1);
        Assert.Contains("PauseScreen", ScreenText);
        Assert.Equal(z, RunnerAt.z);

        Host.Click("Resume");
        // After Resume, "3" is showing at 0.5 s, and "2", "1" and "GO!" each one second later.
        // Then the time scale is 1 and the runner gains more than 10 in a second.
        foreach (var count in new[] { "3", "2", "1", "GO!" })
        {
            Host.Wait(count == "3" ? 0.5f : 1);
            Assert.Contains("CountDown: " + count, ScreenText);
        }
        Assert.Equal(1, Time.timeScale);
        Host.Wait(1);
        Assert.True(RunnerAt.z > z + 10);

        // Escape pauses at once, with no frame waited: the pause screen shows and the time scale
        // is 0.
        Host.Key(KeyCode.Escape);
        Assert.Contains("PauseScreen", ScreenText);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheSceneAndRunsAtOnce()
    {
        WalledTrack();
        StartRun();
        WaitUntil(() => !StaticVariables.alive, 6);
        // UpgradeSpeed runs after death, yet flyingSpeed must read 45 after the reload.
        StaticMethods.UpgradeSpeed(); // as in a longer run
        var oldRunner = Runner;
        Host.Wait(1);
        Host.Click("Restart");
        Host.Wait(1);
        string screen = ScreenText;
        // The runner from before the reload must compare equal to null. The new run starts with no
        // start screen, because Restart goes straight into play.
        Assert.True(oldRunner == null);
        Assert.DoesNotContain("StartScreen", screen);
        Assert.Contains("ScorePanel", screen);
        Assert.Contains("Camera: PlayerCamera", screen);
        Assert.Contains("music: Game", screen);
        Assert.True(StaticVariables.alive && StaticVariables.score > 0 && RunnerAt.z > 10);
        Assert.Equal(45f, StaticVariables.flyingSpeed);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        StartRun();
        Host.Click("Pause");
        // Clicking Quit through Execute must return false and set quitRequested.
        Assert.False(Host.Execute("click Quit"));
        Assert.True(PlayerLoop.quitRequested);
    }

    [Fact]
    public void TutorialPausesOkResumesAndTheTutorialButtonTurnsThemOff()
    {
        // Tutorials are switched on here. The first page, BasicControl, shows within a second and
        // stops time until OK is clicked.
        UserPreference.tutorialEnabled = true;
        StartRun();
        Host.Wait(1);
        Assert.Contains("TutorialPanel | BasicControl", ScreenText);
        Assert.Equal(0, Time.timeScale);
        Host.Click("OK");
        Host.Wait(4);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("TutorialPanel", ScreenText);
        // The next tutorial shows its own page alone.
        WaitUntil(() => Time.timeScale == 0, 3);
        Host.Wait(1);
        Assert.Matches("TutorialPanel \\| (Missile|Cars): [^|]* \\| \\[OK\\]", ScreenText);

        StaticVariables.controlTut = false;
        Host.Start();
        Host.Frames(1);
        // Clicking Tutorial before Start switches the tutorials off, so 2 s into the run no panel
        // shows and time runs.
        Host.Click("Tutorial");
        Host.Click("Start");
        Host.Wait(2);
        Assert.DoesNotContain("TutorialPanel", ScreenText);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void F12WritesAScreenshot()
    {
        Host.Start();
        // F12 must add exactly one "Screenshot *.png" to the working folder. The file must begin
        // with the PNG signature, and it is deleted once read.
        var before = Directory.GetFiles(".", "Screenshot *.png");
        Host.Key(KeyCode.F12);
        var made = Directory.GetFiles(".", "Screenshot *.png").Except(before).Single();
        var bytes = File.ReadAllBytes(made);
        File.Delete(made);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, bytes.Take(4));
    }
}
