using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    static EnemyPool Pool { get { return EnemyPool.Instance; } }

    [Fact]
    public void MissionRunsItsWavesToSuccessThenNextGoesThroughLoadingToTheNextChapter()
    {
        Progress(1);
        EnterMission(1, false);
        Assert.Equal(65, Pool.enemiesLeft + Pool.activeEnemies);
        Run("touch 540 0");
        Assert.True(RunUntil(() => LevelManager.Instance.Points > 0, 20));
        Assert.Contains("Text Score: " + LevelManager.Instance.Points, Show());

        Assert.True(RunUntil(() => Find<SuccessCanvasHandler>() != null, 150));
        Run("release", "wait 3");
        int points = LevelManager.Instance.Points;
        Assert.Equal(2, Game.LevelUnlocked);
        Assert.Equal(points, Game.LevelScore[0]);
        var saved = SavedFile();
        Assert.Equal(2, saved.unlocked);
        Assert.Equal(points, saved.scores[0]);
        Assert.Equal(2, Find<SuccessCanvasHandler>().stars.Count(star => star.activeSelf));
        Assert.Contains("Ad: interstitial interstitial-ad-unit shown", Log);

        Run("click Next", "wait 1.5");
        Assert.Equal(Scene.Loading, Loaded);
        Run("wait 3", "click Tap", "wait 0.5");
        Assert.Equal(Scene.Dialogue, Loaded);
        Assert.Contains("Text Header: Mission 2", Show());
    }
}
