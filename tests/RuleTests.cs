/*
 * Checks, through the classes in a loaded scene, the rules the jobs rely on. These are the
 * high-score table, score steps, speed upgrades, turn spacing, a car reaching a dead runner, and
 * how many walls share a row. Each test sets the statics it needs and reads the results back from
 * StaticVariables or from scene colliders.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the real classes in the scene.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void HighScoreTableKeepsTheBestThreeHighestFirstAndReadsThemBack()
    {
        Host.Start();
        // Of five scores and four coin counts only the best three are kept, highest first. After
        // the lists are cleared, Host.Start must read them back from PlayerPrefs.
        foreach (var s in new[] { 50f, 300f, 120f, 10f, 200f }) HighScoreManager.instance.InputNewScore(s);
        foreach (var c in new[] { 4, 1, 9, 7 }) HighScoreManager.instance.InputNewCoins(c);
        Assert.Equal(new[] { 300f, 200f, 120f }, StaticVariables.scoreList);
        Assert.Equal(new[] { 9, 7, 4 }, StaticVariables.coinsList);

        StaticVariables.scoreList.Clear();
        StaticVariables.coinsList.Clear();
        Host.Start();
        Assert.Equal(new[] { 300f, 200f, 120f }, StaticVariables.scoreList);
        Assert.Equal(new[] { 9, 7, 4 }, StaticVariables.coinsList);
    }

    [Fact]
    public void ScoreStepAddsSpeedTimesStepTimesMultiplier()
    {
        SafeTrack();
        StartRun();
        StaticVariables.multiplier = 3;
        float score = StaticVariables.score, distance = StaticVariables.totalDistance;
        Host.Wait(1);
        // Distance grows in whole steps of characterSpeed × updateEveryNSeconds, 25 to 35 of them
        // a second. The score gains the distance times the multiplier, 3 here.
        float step = StaticVariables.characterSpeed * StaticVariables.updateEveryNSeconds;
        float steps = (StaticVariables.totalDistance - distance) / step;
        Assert.InRange(steps, 25, 35);
        Assert.Equal(steps, System.Math.Round(steps), 3);
        Assert.Equal((StaticVariables.totalDistance - distance) * 3, StaticVariables.score - score, 2);
    }

    [Fact]
    public void UpgradesRaiseTheMultiplierAndTheWalkingSpeedUpToItsCap()
    {
        SafeTrack();
        StartRun();
        // 22.5 s of running brings one upgrade: multiplier 2 and walking speed 25. Eight more
        // upgrades reach maxCharacterSpeed, and bulletSpeed follows as the cap ×
        // bulletSpeedMultiplier.
        Host.Wait(22.5f);
        Assert.Equal(2u, StaticVariables.multiplier);
        Assert.Equal(25f, StaticVariables.characterWalkingSpeed);
        Assert.Equal(25f, StaticVariables.characterSpeed);
        Assert.Contains("Multiplier: x2", ScreenText);

        for (int i = 0; i < 8; i++) StaticMethods.UpgradeSpeed();
        Assert.Equal(StaticVariables.maxCharacterSpeed, StaticVariables.characterWalkingSpeed);
        Assert.Equal(StaticVariables.maxCharacterSpeed * StaticVariables.bulletSpeedMultiplier, StaticVariables.bulletSpeed);
    }

    [Fact]
    public void PlatformsNeverTurnBeforeTwoStraights()
    {
        StaticVariables.chanceTurnPlatform = 100;
        Host.Start();
        Host.Frames(1);
        int turns = 0;
        for (int i = 0; i < 12; i++)
        {
            int before = StaticVariables.totalStraightPlatformAfterTurn;
            SpawnPlatform.instance.SpawnNextPlatform();
            // A turn resets the straight count to 0. It must come only after at least
            // minStraightPlatformsBetweenTurn straights, giving exactly 4 turns in 12 spawns.
            if (StaticVariables.totalStraightPlatformAfterTurn == 0)
            {
                Assert.True(before >= StaticVariables.minStraightPlatformsBetweenTurn);
                turns++;
            }
        }
        Assert.Equal(4, turns);
    }

    [Fact]
    public void ACarReachingARunnerAlreadyDeadDoesNotEndTheRunAgain()
    {
        SafeTrack();
        StartRun();
        Place(Obstacle("Wall"), 5);
        WaitUntil(() => !StaticVariables.alive, 2);
        // A car reaching the dead runner must not record a second score.
        Place(CarManager.instance.carsType[0], 0);
        Host.Wait(1);
        Assert.Single(StaticVariables.scoreList);
    }

    [Fact]
    public void ARowNeverHoldsMoreThanTwoFullHeightObstacles()
    {
        WalledTrack();
        Host.Start();
        Host.Frames(3);
        var rows = Physics.OverlapSphere(RunnerAt, 500).Where(c => c.name == "Wall(Clone)" || c.name == "Hurdle(Clone)" || c.name == "Bar(Clone)" || c.name == "Barrel(Clone)" || c.name == "Crate(Clone)")
            .Where(c => c.transform.parent == null)
            .GroupBy(c => Mathf.FloorToInt(c.transform.position.z / 60) * 2 + (c.transform.position.z % 60 < 32.5f ? 0 : 1)).ToList();
        Assert.Equal(4, rows.Count);
        foreach (var row in rows)
        {
            Assert.Equal(3, row.Count());
            Assert.Equal(2, row.Count(c => c.name == "Wall(Clone)"));
        }
    }
}
