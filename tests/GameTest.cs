using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the statics' first values and drives the scene that example/ builds with
/// the same frames and input as the program.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly Dictionary<FieldInfo, object> defaults = typeof(StaticVariables).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Concat(typeof(UserPreference).GetFields(BindingFlags.Static | BindingFlags.Public))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !(f.GetValue(null) is IList))
        .ToDictionary(f => f, f => f.GetValue(null));

    readonly int errorsBefore = PlayerLoop.errors;

    protected GameTest()
    {
        foreach (var d in defaults) d.Key.SetValue(null, d.Value);
        StaticVariables.scoreList.Clear();
        StaticVariables.coinsList.Clear();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "runner-tests-prefs.txt"));
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(7);
        UserPreference.tutorialEnabled = false;
    }

    public void Dispose() { Assert.Equal(errorsBefore, PlayerLoop.errors); }

    /// <summary>Straight static platforms whose rows hold coins at most.</summary>
    protected static void SafeTrack()
    {
        StaticVariables.chanceTurnPlatform = 0;
        StaticVariables.chanceMovingObstaclesPlatform = 0;
        StaticVariables.chancePlatformMax2Lane = 100;
        StaticVariables.chanceObstacleInColumn = 0;
        StaticVariables.chanceSpawnPowerUp = 0;
    }

    /// <summary>Rows of two walls and a half blocker, left and middle walled.</summary>
    protected static void WalledTrack()
    {
        StaticVariables.chanceTurnPlatform = 0;
        StaticVariables.chanceMovingObstaclesPlatform = 0;
        StaticVariables.chancePlatformMax2Lane = 0;
        StaticVariables.chancePlatformMax3Lane = 0;
        StaticVariables.chanceSummonMultiLane = 0;
        StaticVariables.chanceSummonFullHeightObstacle = 100;
    }

    protected static void StartRun()
    {
        Host.Start();
        Host.Frames(1);
        Assert.True(Host.Click("Start"));
        Host.Wait(0.6f);
    }

    protected static string ScreenText { get { return Host.ScreenText(); } }
    protected static GameObject Runner { get { return GameObject.FindWithTag("Player"); } }
    protected static Vector3 RunnerAt { get { return Runner.transform.position; } }

    /// <summary>A copy of a prefab, placed ahead of the runner in a lane (-1, 0, 1) and activated.</summary>
    protected static GameObject Place(GameObject prefab, float ahead, int lane = 0, float y = 0)
    {
        var copy = UnityEngine.Object.Instantiate(prefab);
        copy.transform.position = RunnerAt + Runner.transform.rotation * new Vector3(lane * StaticVariables.columnDistance, y, ahead);
        copy.transform.rotation = Runner.transform.rotation;
        copy.SetActive(true);
        return copy;
    }

    protected static GameObject Obstacle(string name)
    {
        var o = ObstacleManager.instance;
        return o.fullBlockers.Concat(o.halfBlockers).Concat(o.multiLaneBlockers).First(b => b.name == name);
    }

    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Frames(1);
        Assert.True(condition());
    }
}
