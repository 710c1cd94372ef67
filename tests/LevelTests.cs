/*
 * Plays a level with one alien and checks when the verdict flags are set, and checks which level
 * description LevelManager activates from the stored number. Each test starts from Engine.Reset
 * and a scene built without any loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    public LevelTests() => Engine.Reset();

    // A level's scene: its script with the level's time, the GameMaster and one alien.
    static FunctionScript Level(float time)
    {
        FunctionScript level = new GameObject("Level").AddComponent<FunctionScript>();
        level.totalTime = time;
        new GameObject("GameMaster").AddComponent<GameMaster>().functionScript = level;
        new GameObject("Alien").tag = "Enemy";
        return level;
    }

    [Fact]
    public void EveryEnemyShotWithTimeLeftCompletesTheLevelOneSecondLater()
    {
        FunctionScript level = Level(30);
        // After two seconds with the alien alive, neither flag is set yet.
        for (int i = 0; i < 4; i++) Engine.Frame(0.5f);
        Assert.False(level.isLevelCompleted || level.isGameOver);
        foreach (GameObject alien in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(alien);
        Engine.Frame(0.5f);
        // Two half-second frames after the shooting are not enough; the third sets
        // isLevelCompleted.
        Engine.Frame(0.5f);
        Assert.False(level.isLevelCompleted);
        Engine.Frame(0.5f);
        Assert.True(level.isLevelCompleted);
        Assert.False(level.isGameOver);
    }

    [Fact]
    public void TimeRunningOutWithAnEnemyLeftEndsTheGameOneSecondLater()
    {
        FunctionScript level = Level(2);
        // Frame(0) runs Awake and Start without taking time. Then 1 s, 1.5 s and 2 s pass with no
        // verdict, and at 2.5 s the game is over.
        Engine.Frame(0);
        Engine.Frame(1);
        Assert.False(level.isGameOver);
        Engine.Frame(0.5f);
        Engine.Frame(0.5f);
        Assert.False(level.isGameOver);
        Engine.Frame(0.5f);
        Assert.True(level.isGameOver);
        Assert.False(level.isLevelCompleted);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void OnlyTheStoredLevelsDescriptionIsShownAndNoneWhenUnset(int stored)
    {
        // For 0 the key is left unset, so GetInt gives 0 and no description should show.
        if (stored > 0) PlayerPrefs.SetInt("LevelDescription", stored);
        LevelManager screen = new GameObject("LevelManager").AddComponent<LevelManager>();
        GameObject[] descriptions = new GameObject[6];
        for (int n = 1; n <= 6; n++)
        {
            descriptions[n - 1] = new GameObject("Level " + n + " description");
            descriptions[n - 1].SetActive(false);
            typeof(LevelManager).GetField("level" + n).SetValue(screen, new[] { descriptions[n - 1] });
        }
        Engine.Frame(0);
        // The expected list is true only at the position of the stored level.
        Assert.Equal(Enumerable.Range(1, 6).Select(n => n == stored), descriptions.Select(d => d.activeSelf));
    }
}
