/*
 * Drives the level-select screen with scripted clicks and waits, then checks the rendered text
 * dump, the star objects and the loaded scene. Each test sets saved progress with Progress, enters
 * through Continue, and waits out the scene change before asserting. StarsOn reads star ratings
 * from object state rather than from the text dump.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Looks the button up by object name, so mission buttons must be named by their number; only
    /// stars whose GameObject is active are counted.
    /// </summary>
    static int StarsOn(string button)
    {
        return GameObject.Find(button).GetComponent<LevelButtonHandler>().stars.Count(star => star.activeSelf);
    }

    [Fact]
    public void MissionsUpToTheUnlockedOneOpenTheirPanelWithStarsFromTheBestScore()
    {
        Progress(3, 2375, 900);
        Run("click Continue", "wait 2");
        string shown = Show();
        // The trailing newline tells an unlocked "Button 3" entry apart from one suffixed
        // "(locked)".
        Assert.Contains("Button 3\n", shown);
        Assert.Contains("Button 4 (locked)", shown);
        // Scores 2375 and 900 are expected to give missions 1 and 2 three and two stars; mission 3
        // is unlocked but unplayed, so it shows none.
        Assert.Equal(3, StarsOn("1"));
        Assert.Equal(2, StarsOn("2"));
        Assert.Equal(0, StarsOn("3"));

        Run("click 2");
        Assert.Contains("Text Title: Mission 2", Show());
        // A locked mission's lock takes the tap: it closes the open panel and opens none.
        Run("click 4");
        shown = Show();
        Assert.DoesNotContain("Text Title", shown);
        Assert.DoesNotContain("PosterMessage", shown);

        // Past mission 10 the tap shows the full game's poster instead.
        Progress(10);
        Run("click Continue", "wait 2", "click Down", "click 11");
        shown = Show();
        Assert.Contains("Text PosterMessage: Missions 11 to 30", shown);
        Assert.DoesNotContain("Text Title", shown);
        // The text that Run returns carries the OpenURL entry, so the store link is checked there.
        Assert.Contains("OpenURL market://", Run("click BuyFullGame"));
    }

    [Fact]
    public void LevelPanelShowsTheMissionAndChoosesShipAndDifficultyOnceCleared()
    {
        // Only mission 1 has a score, so mission 2 opens with best score 0 and with its ship and
        // hard-difficulty choices locked.
        Progress(2, 1500);
        Run("click Continue", "wait 2", "click 2");
        string shown = Show();
        Assert.Contains("Text Title: Mission 2\n  Text BestScore: 0", shown);
        Assert.Contains("Button NextShip (locked)", shown);
        Assert.Contains("Toggle Hard: off (locked)", shown);
        Assert.Contains("Image HardLock: Lock", shown);

        Run("click Close", "click 1");
        shown = Show();
        Assert.Contains("Text Title: Mission 1\n  Text BestScore: 1500", shown);
        Assert.Contains("Text SpaceshipName: Skyhawk", shown);
        Assert.DoesNotContain("Image SpaceshipLock", shown);

        Run("click PreviousShip");
        shown = Show();
        Assert.Contains("Text SpaceshipName: Battleship", shown);
        Assert.Contains("Image SpaceshipLock: Lock", shown);
        Run("click NextShip", "click NextShip");
        Assert.Contains("Text SpaceshipName: Viper", Show());
        Run("click Start", "wait 3");
        Assert.Equal(Scene.ProgressScreen, Loaded);

        Run("click Description");
        Assert.Contains("Text Stats: " + new SpaceshipDescription(SpaceshipType.Viper).Stats.Replace("\n", " / "), Show());

        Run("click Hard");
        Assert.Equal(Difficulty.Hard, Game.selectedDifficulty);
        Assert.Contains("Toggle Normal: off", Show());
    }

    [Fact]
    public void StartingAMissionTravelsToTheLoadingScreenWhichWaitsForATapAfterItsLock()
    {
        Progress(1);
        Run("click Continue", "wait 2", "click 1", "click Start", "wait 2.5");
        Assert.Equal(Scene.Loading, Loaded);
        Assert.Contains("Text Author: - ", Show());
        // A tap one second in is ignored while the screen is still locked; after two more seconds
        // the same tap moves on to Dialogue.
        Run("click Tap", "wait 1");
        Assert.Equal(Scene.Loading, Loaded);
        Run("wait 2", "click Tap", "wait 1");
        Assert.Equal(Scene.Dialogue, Loaded);

        Start();
        EnterMission(1, false);
        Assert.Equal(Scene.Level, Loaded);
    }
}
