/*
 * Checks the main menu flows: reaching the menu with its banner ad, New Game with and without
 * saved progress, Continue gated on progress, and settings that persist across a restart. Saved
 * state is read back through SavedFile and compared with the in-memory Game values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashScreenGivesWayToTheMainMenuWithItsBanner()
    {
        // Nothing is run before these checks, so the menu must already be loaded when the test
        // begins.
        Assert.Equal(Scene.MainMenu, Loaded);
        Assert.Contains("Ad: banner banner-ad-unit shown", Log);
        Assert.Contains("Button NewGame", Show());
    }

    [Fact]
    public void NewGameSavesAFreshStartOrAsksBeforeLosingProgress()
    {
        Run("click NewGame", "wait 2");
        Assert.Equal(Scene.Prologue, Loaded);
        var saved = SavedFile();
        Assert.Equal(1, saved.unlocked);
        // A fresh save owns only the first of six ships.
        Assert.Equal(new[] { true, false, false, false, false, false }, saved.ships);

        Progress(3, 500);
        Run("click NewGame");
        Assert.Contains("Text ResetProgressMessage", Show());
        // Cancelling must leave both memory and the file at mission 3.
        Run("click ResetCancel", "wait 2");
        Assert.Equal(Scene.MainMenu, Loaded);
        Assert.DoesNotContain("ResetProgressMessage", Show());
        Assert.Equal(3, Game.LevelUnlocked);
        Assert.Equal(3, SavedFile().unlocked);

        Run("click NewGame", "click ResetConfirm", "wait 2");
        Assert.Equal(Scene.Prologue, Loaded);
        Assert.Equal(1, SavedFile().unlocked);
        Assert.Equal(0, SavedFile().scores[0]);
    }

    [Fact]
    public void ContinueOpensTheLevelSelectOnlyWithProgress()
    {
        // With no progress Continue is shown locked, and clicking it leaves the menu in place.
        Assert.Contains("Button Continue (locked)", Show());
        Run("click Continue", "wait 2");
        Assert.Equal(Scene.MainMenu, Loaded);

        Progress(1);
        Assert.Contains("Button Continue\n", Show());
        Run("click Continue", "wait 2");
        Assert.Equal(Scene.ProgressScreen, Loaded);
    }

    [Fact]
    public void SettingsChangeVolumesAndVibrationAndAreKeptAfterBack()
    {
        Run("click Settings");
        string shown = Show();
        Assert.Contains("Slider MusicSlider: 1\n  Text MusicPercent: 100\n  Image MusicIcon: MusicOn", shown);
        Assert.Contains("Slider SoundSlider: 0.5\n  Text SoundPercent: 50\n  Image SoundIcon: SoundOn", shown);

        // The two SoundToggle clicks cancel out, then the slider sets sound to 0.25, which is also
        // expected as the AudioListener volume.
        Run("click MusicToggle", "click SoundToggle", "click SoundToggle", "slide SoundSlider 0.25", "click Vibrations");
        shown = Show();
        Assert.Contains("Slider MusicSlider: 0\n  Text MusicPercent: 0\n  Image MusicIcon: MusicOff", shown);
        Assert.Contains("Slider SoundSlider: 0.25\n  Text SoundPercent: 25\n  Image SoundIcon: SoundOn", shown);
        Assert.Contains("Toggle Vibrations: off", shown);
        Assert.Equal(0.25f, AudioListener.volume);

        Run("click Back");
        // Start after Back shows the settings come back from storage, not from the open screen.
        Start();
        Run("click Settings");
        shown = Show();
        Assert.Contains("Slider MusicSlider: 0\n", shown);
        Assert.Contains("Slider SoundSlider: 0.25\n", shown);
        Assert.Contains("Toggle Vibrations: off", shown);
        Assert.False(Game.Vibrations);
    }
}
