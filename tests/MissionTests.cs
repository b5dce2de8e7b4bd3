/*
 * Plays missions end to end: it enters a mission, holds a touch and runs frames until a condition
 * holds within a limit. It then checks score, unlock, save file, ads, analytics log and scene
 * changes. Pool reads the EnemyPool singleton, whose enemiesLeft plus activeEnemies gives the
 * enemies still to come. Shielded is called before the long boss and unlock runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    static EnemyPool Pool { get { return EnemyPool.Instance; } }

    [Fact]
    public void MissionRunsItsWavesToSuccessThenNextGoesThroughLoadingToTheNextChapter()
    {
        Progress(1);
        EnterMission(1, false);
        // Mission 1 holds 65 enemies in total, counted before any is destroyed.
        Assert.Equal(65, Pool.enemiesLeft + Pool.activeEnemies);
        // The touch stays down until the later "release" command; points must appear within a
        // limit of 20.
        Run("touch 540 0");
        Assert.True(RunUntil(() => LevelManager.Instance.Points > 0, 20));
        Assert.Contains("Text Score: " + LevelManager.Instance.Points, Show());

        Assert.True(RunUntil(() => Find<SuccessCanvasHandler>() != null, 150));
        // Releasing and waiting 3 lets the success screen settle before score, unlock and save are
        // read.
        Run("release", "wait 3");
        int points = LevelManager.Instance.Points;
        Assert.Equal(2, Game.LevelUnlocked);
        Assert.Equal(points, Game.LevelScore[0]);
        var saved = SavedFile();
        Assert.Equal(2, saved.unlocked);
        Assert.Equal(points, saved.scores[0]);
        Assert.Equal(2, Find<SuccessCanvasHandler>().stars.Count(star => star.activeSelf));
        Assert.Contains("Ad: interstitial interstitial-ad-unit shown", Log);

        // Next goes through Loading, whose tap is taken only after the extra wait, into mission
        // 2's dialogue.
        Run("click Next", "wait 1.5");
        Assert.Equal(Scene.Loading, Loaded);
        Run("wait 3", "click Tap", "wait 0.5");
        Assert.Equal(Scene.Dialogue, Loaded);
        Assert.Contains("Text Header: Mission 2", Show());
    }

    [Fact]
    public void LosingAllHitPointsShowsGameOverAndTheInterstitialAndRestartSkipsTheDialogue()
    {
        Progress(5);
        EnterMission(5, true);
        // After the late dialogue is skipped the enemies start, and with no touch held the ship is
        // expected to lose all its hit points.
        Run("wait 1", "click Skip", "click SkipConfirm");
        Assert.True(RunUntil(() => GameObject.Find("GameOver") != null, 120));
        Run("wait 1");
        Assert.Contains("GameAnalytics progression GAProgressionStatusFail Level05", Log);
        // EndsWith checks that the interstitial is the last logged event, after the failure
        // analytics.
        Assert.EndsWith("Ad: interstitial interstitial-ad-unit shown\n", Log);
        Assert.Contains("Text HPText: 0/40", Show());

        Run("click GameOverRestart", "wait 1.5");
        Assert.Equal(Scene.Level, Loaded);
        Assert.Contains("Text HPText: 40/40", Show());
        Run("wait 3");
        // On restart the late dialogue is not shown again and the pool is already enabled.
        Assert.Null(GameObject.Find("LateDialogue"));
        Assert.True(Pool.enabled);
    }

    [Fact]
    public void BossComesAfterTheWavesAndSuccessWaitsForIt()
    {
        Progress(4);
        EnterMission(4, false);
        Shielded();
        Assert.True(RunUntil(() => Find<BossController>() != null, 200));
        Assert.True(Pool.enemiesLeft <= 1);
        Run("release", "wait 15");
        Assert.Equal(0, Pool.enemiesLeft + Pool.activeEnemies);
        Assert.NotNull(Find<BossController>());
        // Clearing the waves alone does not finish the mission while the boss is still there.
        Assert.Null(Find<SuccessCanvasHandler>());

        Run("touch 540 0");
        Assert.True(RunUntil(() => Find<SuccessCanvasHandler>() != null, 60));
        Assert.Null(Find<BossController>());
        Assert.Equal(5, Game.LevelUnlocked);
    }

    [Fact]
    public void LateDialoguePlaysOverTheMissionAndEnemiesStartOnlyWhenItEndsOrIsSkipped()
    {
        Progress(5);
        EnterMission(5, true);
        Assert.Equal(Scene.Level, Loaded);
        Run("wait 1.5");
        Assert.Contains("Image CharacterLeftSprite: Cyllis", Show());
        Run("wait 5");
        Assert.False(Pool.enabled);
        Assert.Equal(0, Pool.activeEnemies);
        Run("click Skip", "click SkipConfirm", "wait 4");
        Assert.Null(GameObject.Find("LateDialogue"));
        Assert.True(Pool.activeEnemies > 0);

        Start();
        EnterMission(5, true);
        Run("wait 3");
        // Six taps 0.2 seconds apart are expected to get through the whole dialogue.
        for (int line = 0; line < 3; line++) Run("click Tap", "wait 0.2", "click Tap", "wait 0.2");
        Assert.Equal(Scene.Level, Loaded);
        Assert.Null(GameObject.Find("LateDialogue"));
        Assert.Contains("UnityAnalytics dialogueLength chapterId=05", Log);
        Run("wait 4");
        Assert.True(Pool.activeEnemies > 0);
    }

    [Fact]
    public void OptionsOverlayPausesAndResumesAndLeavesForTheLevelSelect()
    {
        Progress(1);
        EnterMission(1, false);
        Text timer = GameObject.Find("LevelTimer").GetComponent<Text>();
        Run("click Options");
        string paused = timer.text;
        Run("wait 2");
        // Options sets timeScale to 0, so the timer text does not change over a two-second wait.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(paused, timer.text);

        Run("click OptionsLevelSelect");
        Assert.Contains("Text ConfirmLevelSelectMessage", Show());
        // Escape closes only the confirm box and leaves the paused options overlay open.
        Run("key Escape");
        string shown = Show();
        Assert.DoesNotContain("ConfirmLevelSelectMessage", shown);
        Assert.Contains("Button Resume", shown);

        Run("click Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(paused, timer.text);

        Run("key Menu");
        Assert.Equal(0, Time.timeScale);
        Run("click OptionsLevelSelect", "click LevelSelectConfirm", "wait 1.5");
        Assert.Equal(Scene.ProgressScreen, Loaded);
        // Leaving through the overlay restores timeScale 1 in the next scene.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LastMissionEndsTheCampaignInTheEpilogueWhichShowsCreditsAndReturnsToTheMenu()
    {
        Progress(10);
        EnterMission(10, false);
        Shielded();
        Assert.True(RunUntil(() => Find<SuccessCanvasHandler>() != null, 250));
        Run("release", "wait 3");
        Assert.Contains("Text PosterMessage: Poster unlocked!", Show());
        // Clearing mission 10 keeps LevelUnlocked at 10 rather than 11.
        Assert.Equal(10, Game.LevelUnlocked);

        Run("click Next", "wait 1.5");
        Assert.Equal(Scene.Epilogue, Loaded);
        Run("wait 2", "click Credits", "wait 2.5");
        Assert.Contains("Text CreditsText", Show());
        Run("click MainMenu", "wait 1.5");
        Assert.Equal(Scene.MainMenu, Loaded);
    }

    [Fact]
    public void MissionThatUnlocksAShipShowsAndSavesItAndKeepsAHigherBestScore()
    {
        // The fourth value is mission 3's best score, 99999, which the test expects to stay
        // unchanged after the run.
        Progress(4, 0, 0, 99999);
        EnterMission(3, false);
        Shielded();
        Assert.True(RunUntil(() => Find<SuccessCanvasHandler>() != null, 200));
        Run("release", "wait 3");
        string shown = Show();
        Assert.Contains("Image UnlockedSpaceshipImage: Viper", shown);
        Assert.Contains("Text UnlockedSpaceshipText: Viper  unlocked!", shown);
        var saved = SavedFile();
        Assert.True(saved.ships[(int)SpaceshipType.Viper]);
        Assert.Equal(99999, saved.scores[2]);
        // Replaying mission 3 leaves the unlocked count at 4.
        Assert.Equal(4, saved.unlocked);
    }
}
