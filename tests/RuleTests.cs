/*
 * Checks rules beneath the screens: range checks on the quote, ship and level-score lookups,
 * rejection of malformed save files, hard-difficulty stat scaling, and how the sound toggles and
 * sliders behave. Save files are written by hand with BinaryWriter.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void LookupsThrowOutsideTheirRange()
    {
        for (int i = 1; i <= 29; i++)
        {
            Quote quote = new Quote(i);
            Assert.False(string.IsNullOrEmpty(quote.quote));
            Assert.False(string.IsNullOrEmpty(quote.author));
        }
        Assert.Throws<IndexOutOfRangeException>(() => new Quote(0));
        Assert.Throws<IndexOutOfRangeException>(() => new Quote(30));
        // Value 6 is past the six ship slots the save holds.
        Assert.Throws<MissingReferenceException>(() => new Spaceship((SpaceshipType)6));
        Assert.Throws<UnityException>(() => Game.LevelScore[30]);
        Assert.Throws<UnityException>(() => Game.LevelScore[-1] = 1);
    }

    [Fact]
    public void SaveFileWithAWrongHeaderShipCountOrScoreCountLeavesTheProgressAsItWas()
    {
        // Each case gives header, ship count, score count and the unlocked level expected after
        // Start reloads the file. Only the well-formed file with 6 ships and 30 scores yields 5; a
        // short header, ship count -1 or 29 scores leave a fresh state of 0.
        foreach ((string header, int ships, int scores, int expected) in new[] { ("playerData", 6, 30, 5), ("player", 6, 30, 0), ("playerData", -1, 30, 0), ("playerData", 6, 29, 0) })
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(dataPath, "playerData.dat"))))
            {
                writer.Write(header);
                writer.Write(5);
                writer.Write(ships);
                for (int i = 0; i < ships; i++) writer.Write(true);
                writer.Write(scores);
                for (int i = 0; i < scores; i++) writer.Write(100);
            }
            Start();
            Assert.Equal(expected, Game.LevelUnlocked);
            Assert.Equal(expected > 0, Game.spaceships[SpaceshipType.Skyhawk]);
            Assert.Equal(expected > 0 ? 100 : 0, Game.LevelScore[29]);
        }
    }

    [Fact]
    public void HardDifficultyHardensEnemiesAsteroidsAndBossesOnce()
    {
        Progress(5);
        // Mission 4 is started on Hard with the Dialogue option clicked, then the loading screen
        // is tapped past.
        Run("click Continue", "wait 2", "click 4", "click Hard", "click Dialogue", "click Start", "wait 5.5", "click Tap", "wait 1");
        Assert.Equal(Difficulty.Hard, Game.selectedDifficulty);
        Shielded();
        Assert.True(RunUntil(() => Find<BossController>() != null, 200));
        GameObject[] pooled = EnemyPool.Instance.enemiesQueue.Values.SelectMany(queue => queue).ToArray();
        Assert.NotEmpty(pooled);
        foreach (GameObject go in pooled)
        {
            EnemyController ship = go.GetComponent<EnemyController>();
            AsteroidController rock = go.GetComponent<AsteroidController>();
            Enemy stats = new Enemy(ship ? ship.enemyType : rock.enemyType);
            // Each pooled enemy or asteroid must have hit points times 1.25, truncated, and double
            // points and contact damage; a base of 10 hit points gives 12. Exact equality shows
            // the scaling was applied only once.
            Assert.Equal((int)(stats.HitPoints * 1.25f), ship ? ship.maxHP : rock.maxHP);
            Assert.Equal(stats.Points * 2, ship ? ship.points : rock.points);
            Assert.Equal(stats.DmgOnContact * 2, ship ? ship.dmgOnContact : rock.dmgOnContact);
        }
        Run("wait 1");
        Assert.Equal(450, Find<BossController>().maxHP);
        Assert.Equal(2000, Find<BossController>().points);
    }

    [Fact]
    public void SoundTogglesGoToZeroAndBackToFullAndMusicKeepsOffTheListenerVolume()
    {
        // Toggling music off drops the slider from 0.4 to 0; toggling back restores 1, not 0.4,
        // and sound does the same.
        Run("click Settings", "slide MusicSlider 0.4", "click MusicToggle");
        Assert.Contains("Slider MusicSlider: 0\n", Show());
        Run("click MusicToggle", "slide SoundSlider 0.3", "click SoundToggle", "click SoundToggle");
        string shown = Show();
        Assert.Contains("Slider MusicSlider: 1\n", shown);
        Assert.Contains("Slider SoundSlider: 1\n", shown);

        Run("slide MusicSlider 0.6", "slide SoundSlider 0.2");
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        // Music ignores the listener volume, so the sound slider, which sets AudioListener.volume,
        // leaves the music volume alone.
        Assert.True(music.ignoreListenerVolume);
        Assert.Equal(0.6f, music.volume);
        Assert.Equal(0.2f, AudioListener.volume);
    }
}
