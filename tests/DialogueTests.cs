/*
 * Drives the game by text commands from the main menu into mission 1's dialogue scene and checks
 * what it shows: the title card, the speakers' sprites, the text appearing a little at a time, the
 * skip prompt, and the exit through Loading into the Level scene. The second test swaps in its own
 * chapter script for the run, to cover lines spoken with an empty slot and characters leaving in
 * either order. It restores the file afterwards, both its text and its last-write time.
 */
using System;
using System.IO;
using Xunit;

public class DialogueTests : GameTest
{
    [Fact]
    public void ChapterPlaysLineByLineAndItsExitLeadsThroughLoadingToTheMission()
    {
        // Saves mission 1 as unlocked and restarts, so Continue leads to a level select with
        // mission 1 open.
        Progress(1);
        // Same path as EnterMission with the dialogue on, but it stops 0.2 s after the tap, while
        // the title card is still up.
        Run("click Continue", "wait 2", "click 1", "click Start", "wait 5.5", "click Tap", "wait 0.2");
        Assert.Equal(Scene.Dialogue, Loaded);
        string shown = Show();
        Assert.Contains("Text Header: Mission 1", shown);
        Assert.Contains("Text TitleCard: Chapter 1 /  / The first patrol / Command, the station", shown);

        // At 1.6 s the first line has only begun to appear, so the test checks its start and
        // rejects its end.
        Run("wait 1.6");
        shown = Show();
        Assert.Contains("Image CharacterLeftSprite: Cyllis", shown);
        Assert.Contains("Image CharacterRightSprite: Kiera", shown);
        Assert.Contains("Text DialogueText: Cyllis: /  Welcome", shown);
        Assert.DoesNotContain("asteroid belt.", shown);

        // The first tap finishes the line that is still appearing, as the next check shows. The
        // second tap moves on to Kiera's line, which again appears a little at a time.
        Run("click Tap", "wait 0.2");
        Assert.Contains("Text DialogueText: Cyllis: /  Welcome aboard, pilot. Your first patrol starts in the asteroid belt.", Show());
        Run("click Tap", "wait 0.2");
        shown = Show();
        Assert.Contains("Text DialogueText: Kiera: /  The", shown);
        Assert.DoesNotContain("convoy arrives.", shown);

        // Skip only asks for confirmation, and cancelling leaves the dialogue scene loaded.
        Run("click Skip");
        Assert.Contains("Text ConfirmSkipMessage: Skip the dialogue?", Show());
        Run("click SkipCancel", "wait 1");
        Assert.DoesNotContain("ConfirmSkipMessage", Show());
        Assert.Equal(Scene.Dialogue, Loaded);

        // Two taps per remaining line, each finishing the line and then moving on, reach the exit.
        // The exit logs the dialogue-length analytics event with chapter id 01 and loads the
        // Loading scene.
        Run("click Tap", "wait 0.2", "click Tap", "wait 0.2", "click Tap", "wait 0.2", "click Tap", "wait 1");
        Assert.Equal(Scene.Loading, Loaded);
        Assert.Contains("UnityAnalytics dialogueLength chapterId=01", Log);
        // On the loading screen a tap after 3 s carries on into the mission.
        Run("wait 3", "click Tap", "wait 0.1");
        Assert.Equal(Scene.Level, Loaded);
    }

    [Fact]
    public void SpeakersTalkWithEitherSlotEmptyAndCharactersLeaveInEitherOrder()
    {
        string chapter = Path.Combine(AppContext.BaseDirectory, "Resources", "TextDialogue", "Chapter 1.txt");
        string original = File.ReadAllText(chapter);
        DateTime written = File.GetLastWriteTimeUtc(chapter);
        // Cyllis speaks before anyone enters, then both enter, and Cyllis leaves before Kiera's
        // line. Kiera then leaves and speaks again with both slots empty.
        File.WriteAllText(chapter, "<pretext>\nChapter 1\nAlone\nCommand, the station\nCyllis: Nobody here yet.\n<enter_Cyllis>\n<enter_Kiera>\n"
            + "<leave_Cyllis>\nKiera: Only me.\n<leave_Kiera>\nKiera: Both gone.\n<exit>");
        try
        {
            Progress(1);
            // Waits 1.5 s rather than 0.2 s so the whole short line is shown.
            Run("click Continue", "wait 2", "click 1", "click Start", "wait 5.5", "click Tap", "wait 1.5");
            Assert.Contains("Text DialogueText: Cyllis: /  Nobody here yet.", Show());

            Run("click Tap", "wait 1.5");
            string shown = Show();
            Assert.Contains("Text DialogueText: Kiera: /  Only me.", shown);
            Assert.Contains("Image CharacterRightSprite: Kiera", shown);
            // With Cyllis gone the left sprite is missing from the output entirely, not shown
            // blank.
            Assert.DoesNotContain("CharacterLeftSprite", shown);

            Run("click Tap", "wait 1");
            shown = Show();
            Assert.Contains("Text DialogueText: Kiera: /  Both gone.", shown);
            Assert.DoesNotContain("CharacterRightSprite", shown);

            Run("click Tap", "wait 1");
            Assert.Equal(Scene.Loading, Loaded);
            // Debug.LogException prints "Exception:", so this fails if any step threw while
            // handling the empty slots.
            Assert.DoesNotContain("Exception", Log);
        }
        finally
        {
            File.WriteAllText(chapter, original);
            File.SetLastWriteTimeUtc(chapter, written);
        }
    }
}
