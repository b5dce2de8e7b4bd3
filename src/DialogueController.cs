/*
 * Plays a chapter's dialogue script as a visual-novel scene: the chapter's text file is split into
 * lines, and Update runs the line at currentLineIndex each time the index has moved past the last
 * executed line and progress is unlocked. Lines starting with '<' are stage actions (title,
 * pre-mission text, location change, characters entering or leaving, exit), handled by coroutines
 * that animate, then advance the index and unlock. Other lines are spoken text typed out by
 * WriteText, which advances the index but keeps progress locked until ProgressDialogue is called.
 * Start does the loading, music and banner ad for normal dialogue; when the level's LateDialogue
 * is set it skips all of that, and PreLoad does the loading with the overlay and background
 * hidden. FadeOutToLevel ends the scene: it reports time spent, then either hands control back to
 * the running level or fades out and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class DialogueController : MonoBehaviour
{
    public Image background;
    public Image blackFront;
    
    public Text frontText;
    public Text headerText;
    public float textTypingSpeed;
    public float foreTextFadeInTime;
    public float foregroundFadeOutTime;
    public float foregroundFadeInTime;

    public Image characterLeft;
    public Image characterRight;
    public Image characterLeftSprite;
    public Image characterRightSprite;
    /// <summary>
    /// Full-body sprites keyed by sprite name; charactersHeads holds the head sprite of the same
    /// name, used instead when the level's LateDialogue is set.
    /// </summary>
    private SortedList<string, Sprite> characters;
    private SortedList<string, Sprite> charactersHeads;
    
    public RectTransform dialogue;
    public Text dialogueText;

    public GameObject dialogueScrollbar;
    public GameObject skipButton;
    public GameObject optionsButton;
    public GameObject confirmationSkip;
    public string currentLine;

    public GameObject optionsCanvas;
    public AudioSource music;

    private int chapterId;
    private int currentLineIndex;
    private string[] lines;
    private int previousLine = -1;
    /// <summary>
    /// While true, Update runs no new line even if currentLineIndex has moved; action coroutines
    /// and ProgressDialogue clear it.
    /// </summary>
    public bool isProgressLocked;
    public bool isTextSpeedUp;
    public bool isTyping;
    public bool isDialogue;

    /// <summary>
    /// Seconds spent in the scene, reported to analytics on exit; it sums scaled deltaTime, so time
    /// frozen by the options menu (timeScale 0) is not counted.
    /// </summary>
    private float timeSpent;

    /// <summary>
    /// Same loading as Start, but the black overlay and background stay hidden and no music or ad
    /// starts.
    /// </summary>
    public void PreLoad()
    {
        characters = new SortedList<string, Sprite>();
        charactersHeads = new SortedList<string, Sprite>();

        Sprite[] tempSprites = Resources.LoadAll<Sprite>("Sprites/Characters/Full/Characters");
        for (var i = 0; i < tempSprites.Length; i++)
        {
            // SortedList.Add throws on a duplicate key, so every sprite in the Characters folder
            // needs a unique name.
            characters.Add(tempSprites[i].name, tempSprites[i]);
            // Resources.Load returns null for a missing head sprite, so a null entry is stored
            // rather than failing here.
            charactersHeads.Add(tempSprites[i].name, Resources.Load<Sprite>("Sprites/Characters/Head/" + tempSprites[i].name));
        }

        blackFront.gameObject.SetActive(false);

        background.gameObject.SetActive(false);
        
        ResetLocation();
        chapterId = Singleton<GameManager>.Instance.SelectedLevelIndex;

        TextAsset dialogueData = Resources.Load<TextAsset>("TextDialogue/Chapter " + chapterId);
        // One array entry per '\n'-separated line; currentLineIndex into this array is the only
        // cursor through the dialogue.
        lines = dialogueData.text.Split('\n');

        // Font size scales with screen width: a 1080-pixel-wide screen gives 1080 × 0.06 = 64.8,
        // truncated to 64.
        dialogueText.fontSize = (int)(Screen.width * 0.060f);
    }

    void Start()
    {
        timeSpent = 0.0f;

        // For late dialogue this whole block is skipped, leaving the sprite lists and script to
        // PreLoad.
        if (!Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
        {
            Singleton<AdMobRequest>.Instance.ShowBanner();

            characters = new SortedList<string, Sprite>();
            charactersHeads = new SortedList<string, Sprite>();

            Sprite[] tempSprites = Resources.LoadAll<Sprite>("Sprites/Characters/Full/Characters");
            for (var i = 0; i < tempSprites.Length; i++)
            {
                characters.Add(tempSprites[i].name, tempSprites[i]);
                charactersHeads.Add(tempSprites[i].name, Resources.Load<Sprite>("Sprites/Characters/Head/" + tempSprites[i].name));
            }

            // The overlay is shown from the start; PreText is what fades it out.
            blackFront.gameObject.SetActive(true);

            // MUSIC

            string[] tempMusic = { "Ariely", "ChloroformEden", "Sci-Fi" };

            // Random.Range with int bounds excludes the upper bound, so one of the three tracks,
            // index 0 to 2, is picked.
            music.clip = Resources.Load<AudioClip>("Music/" + tempMusic[Random.Range(0, 3)]);

            music.Play();

            ResetLocation();
            chapterId = Singleton<GameManager>.Instance.SelectedLevelIndex;

            TextAsset dialogueData = Resources.Load<TextAsset>("TextDialogue/Chapter " + chapterId);
            lines = dialogueData.text.Split('\n');

            dialogueText.fontSize = (int)(Screen.width * 0.060f);
        }
    }

    void Update()
    {
        timeSpent += Time.deltaTime;

        // Each line runs once: previousLine catches up to currentLineIndex here, and nothing new
        // runs until something advances the index and clears the lock. Jumps of +2 or +4 skip the
        // lines between.
        if (previousLine < currentLineIndex && !isProgressLocked)
        {
            previousLine = currentLineIndex;
            ExecuteCurrentLine();
        }

        // The Menu key does what Options() does, freezing game time; testing optionsCanvas first
        // lets a scene with no options canvas ignore the key.
        if (Input.GetKeyDown(KeyCode.Menu) && optionsCanvas && !optionsCanvas.activeSelf)
        {
            optionsCanvas.SetActive(true);

            Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

            Time.timeScale = 0.0f;
        }
        // Escape only dismisses the skip confirmation while it is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && confirmationSkip.activeSelf)
        {
            Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();

            confirmationSkip.SetActive(false);
        }
    }

    /// <summary>
    /// A line starting with '&lt;' is an action; any other is read as 'Name: text'. Every line
    /// needs at least one character, since its first one is read unguarded.
    /// </summary>
    void ExecuteCurrentLine()
    {
        currentLine = lines[currentLineIndex];

        if (currentLine[0] == '<')
        {
            // Drops the first and last characters, so '<enter_Kiera>' becomes 'enter_Kiera'.
            string textOG = lines[currentLineIndex].Substring(1);
            PerformSpecialAction(textOG.Substring(0, textOG.Length - 1));
        }
        else
        {
            // The speaker part keeps its colon: 'Kiera: Hello' gives character 'Kiera:' and text '
            // Hello'. With no colon IndexOf returns -1, so character is empty, the whole line is
            // typed as text and the warning below is logged.
            string character = currentLine.Substring(0, currentLine.IndexOf(':') + 1);
            string characterClean = string.Empty;

            // Substring checks in this order map speaker names to the sprite names in the
            // character lists; 'Calumnio' uses the Tyranius sprites and 'Woman' shares Kiera's.
            if (character.Contains("Calumnio"))
            {
                characterClean = "Tyranius";
            }
            else if (character.Contains("Cyllis"))
            {
                characterClean = "Cyllis";
            }
            else if (character.Contains("Kiera"))
            {
                characterClean = "Kiera";
            }
            else if (character.Contains("Woman"))
            {
                characterClean = "Kiera";
            }
            else
            {
                Debug.LogWarning("Character called " +  character + " is undefined!");
            }

            // An empty name matches neither slot, so the highlighting stays as it was.
            HighlightCharacter(characterClean);

            StartCoroutine(WriteText(character, currentLine.Substring(character.Length)));
        }
    }

    void PerformSpecialAction(string action)
    {
        // Locked first; each case either unlocks at once after moving the index, or starts a
        // coroutine that moves the index and unlocks when its animation ends.
        isProgressLocked = true;
        switch(action)
        {
            case "title":
                // Skips the line after the title tag: from index 5 the next executed line is 7.
                currentLineIndex = currentLineIndex + 2;
                isProgressLocked = false;
                break;

            case "pretext":
                // Late dialogue skips the four-line block (this tag plus the three text lines)
                // that PreText would show.
                if (Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
                {
                    currentLineIndex = currentLineIndex + 4;
                    isProgressLocked = false;
                }
                else
                {
                    StartCoroutine(PreText());
                }
                break;

            case "newlocation":
                StartCoroutine(NewLocation());
                break;

            case "enter_Cyllis":
                StartCoroutine(AddCharacter("Cyllis"));
                break;

            case "enter_Kiera":
                StartCoroutine(AddCharacter("Kiera"));
                break;

            case "enter_Calumnio":
                StartCoroutine(AddCharacter("Tyranius"));
                break;

            case "leave_Cyllis":
                StartCoroutine(RemoveCharacter("Cyllis"));
                break;

            case "leave_Kiera":
                StartCoroutine(RemoveCharacter("Kiera"));
                break;

            case "leave_Calumnio":
                StartCoroutine(RemoveCharacter("Tyranius"));
                break;

            case "exit":
                // The index is not moved, so once the lock clears no further line runs.
                LoadLevel();
                isProgressLocked = false;
                break;

            default:
                // An unknown tag only logs; the index is not moved either, so the script stops at
                // this line.
                isProgressLocked = false;
                Debug.LogWarning("Action called " + action + " is undefined!");
                break;
        }
    }

    /// <summary>
    /// Picks the background by substring match against Locations names; the first match in this
    /// order wins, and several locations share one image. With no match the sprite is left as it
    /// was and a warning is logged.
    /// </summary>
    void SetBackground(string lineLocation)
    {
        string backgroundPath = @"Backgrounds/Dialogue/";

        if (lineLocation.Contains(Locations.Command.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "CommandersOffice");
        }
        else if (lineLocation.Contains(Locations.Brief.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "BriefRoom");
        }
        else if (lineLocation.Contains(Locations.Debrief.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "BriefRoom");
        }
        else if (lineLocation.Contains(Locations.Auditorium.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "BriefRoom");
        }
        else if (lineLocation.Contains(Locations.Cell.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "CommandCenter");
        }
        else if (lineLocation.Contains(Locations.Dining.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "CommandCenter");
        }
        else if (lineLocation.Contains(Locations.Bay.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "CommandersOffice");
        }
        else if (lineLocation.Contains(Locations.Lounge.ToString()))
        {
            background.sprite = Resources.Load<Sprite>(backgroundPath + "CommandCenter");
        }
        else
        {
            Debug.LogWarning("You want to set background that wasn't defined! - " + lineLocation);
        }
    }

    IEnumerator PreText()
    {
        // Chapter 31 is titled Epilogue; any other chapter shows its mission number from
        // SelectedLevelIndex.
        if (chapterId == 31)
        {
            headerText.text = "Epilogue";
        }
        else
        {
            headerText.text = "Mission " + Singleton<GameManager>.Instance.SelectedLevelIndex;
        }
        
        // For a tag at index i this shows line i+1, a blank line, then i+2 and i+3; those three
        // lines must exist or this throws.
        frontText.text = lines[currentLineIndex + 1] + "\n\n" + lines[currentLineIndex + 2] + "\n" + lines[currentLineIndex + 3];
        frontText.gameObject.SetActive(true);
        headerText.gameObject.SetActive(true);

        // Alpha is zeroed first so each fade starts from transparent.
        frontText.canvasRenderer.SetAlpha(0.0f);
        headerText.canvasRenderer.SetAlpha(0.0f);

        frontText.CrossFadeAlpha(1.0f, foreTextFadeInTime, false);
        headerText.CrossFadeAlpha(1.0f, foreTextFadeInTime, false);

        // Line i+3 also names the location, choosing the background behind the overlay.
        SetBackground(lines[currentLineIndex + 3]);
        // Holds the text for 1.5 times its fade-in: with a 2-second fade it stays fully visible
        // for one more second.
        yield return new WaitForSeconds(foreTextFadeInTime*1.5f);

        blackFront.CrossFadeAlpha(0.0f, foregroundFadeOutTime, false);
        frontText.CrossFadeAlpha(0.0f, foregroundFadeOutTime, false);
        headerText.CrossFadeAlpha(0.0f, foregroundFadeOutTime, false);

        yield return new WaitForSeconds(foregroundFadeOutTime);

        blackFront.gameObject.SetActive(false);
        frontText.gameObject.SetActive(false);
        headerText.gameObject.SetActive(false);

        // Moves past the tag and its three text lines.
        currentLineIndex = currentLineIndex + 4;
        isProgressLocked = false;
    }

    /// <summary>
    /// Fades the black overlay in, then clears speakers, text and background behind it; the overlay
    /// stays opaque afterwards, and only PreText fades it back out.
    /// </summary>
    IEnumerator NewLocation()
    {
        blackFront.canvasRenderer.SetAlpha(0.0f);
        blackFront.gameObject.SetActive(true);
        blackFront.CrossFadeAlpha(1.0f, foregroundFadeInTime, false);

        yield return new WaitForSeconds(foregroundFadeInTime);

        ResetLocation();
        isProgressLocked = false;
        currentLineIndex++;
    }

    /// <summary>
    /// Fills the left slot if free, else the right; a slot is free while its shadow Image object is
    /// inactive. The '_Shadow' sprite goes on that Image, left at alpha 0 until HighlightCharacter
    /// raises it, while the plain sprite fades in over 0.2 seconds. Both names must be keys in the
    /// chosen list, or the indexer throws.
    /// </summary>
    IEnumerator AddCharacter(string spriteName)
    {
        if (!characterLeft.gameObject.activeSelf)
        {
            if (Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
            {
                characterLeftSprite.sprite = charactersHeads[spriteName];
                characterLeft.sprite = charactersHeads[spriteName + "_Shadow"];
            }
            else
            {
                characterLeftSprite.sprite = characters[spriteName];
                characterLeft.sprite = characters[spriteName + "_Shadow"];
            }

            characterLeft.canvasRenderer.SetAlpha(0.0f);
            characterLeftSprite.canvasRenderer.SetAlpha(0.0f);

            characterLeft.gameObject.SetActive(true);
            characterLeftSprite.CrossFadeAlpha(1.0f, 0.2f, false);
        }
        else if (!characterRight.gameObject.activeSelf)
        {
            if (Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
            {
                characterRightSprite.sprite = charactersHeads[spriteName];
                characterRight.sprite = charactersHeads[spriteName + "_Shadow"];
            }
            else
            {
                characterRightSprite.sprite = characters[spriteName];
                characterRight.sprite = characters[spriteName + "_Shadow"];
            }

            characterRight.canvasRenderer.SetAlpha(0.0f);
            characterRightSprite.canvasRenderer.SetAlpha(0.0f);

            characterRight.gameObject.SetActive(true);
            characterRightSprite.CrossFadeAlpha(1.0f, 0.2f, false);
        }
        else
        {
            // With both slots taken nothing is shown, but the index still advances after the wait.
            Debug.LogError("You want to add character but there is no space aviable!");
        }

        yield return new WaitForSeconds(0.2f);
        isProgressLocked = false;
        currentLineIndex++;
    }

    IEnumerator RemoveCharacter(string spriteName)
    {

        // A slot is matched by the name of its displayed sprite; nulling that sprite afterwards
        // stops HighlightCharacter and later removals from matching it.
        if (characterLeftSprite.sprite != null && characterLeftSprite.sprite.name.Equals(spriteName))
        {
            // The shadow fades in 0.1 seconds and the character in 0.2, so both are invisible by
            // the time the object is deactivated.
            characterLeft.CrossFadeAlpha(0.0f, 0.1f, false);
            characterLeftSprite.CrossFadeAlpha(0.0f, 0.2f, false);
            yield return new WaitForSeconds(0.2f);

            characterLeft.gameObject.SetActive(false);
            characterLeftSprite.sprite = null;
        }
        else if (characterRightSprite.sprite != null && characterRightSprite.sprite.name.Equals(spriteName))
        {
            characterRight.CrossFadeAlpha(0.0f, 0.1f, false);
            characterRightSprite.CrossFadeAlpha(0.0f, 0.2f, false);
            yield return new WaitForSeconds(0.2f);

            characterRight.gameObject.SetActive(false);
            characterRightSprite.sprite = null;
        }
        else
        {
            Debug.LogError("You are trying to remove character that doesn't exist!");
        }


        yield return new WaitForSeconds(0.0f);
        isProgressLocked = false;
        currentLineIndex++;
    }

    IEnumerator WriteText(string character, string text)
    {
        // From here on ProgressDialogue calls take effect.
        isDialogue = true;

        isProgressLocked = true;
        isTyping = true;
        dialogueText.text = string.Empty;

        // Each line starts at the top with the wide box (0.98); the box narrows to 0.93 once the
        // scrollbar is needed.
        dialogueText.rectTransform.anchoredPosition = new Vector3(0, 0, 0);
        dialogue.anchorMax = new Vector2(0.98f, dialogue.anchorMax.y);

        dialogue.gameObject.SetActive(true);

        dialogueScrollbar.SetActive(false);

        skipButton.SetActive(true);
        optionsButton.SetActive(true);

        dialogueText.text += character + System.Environment.NewLine;

        // Types one character every textTypingSpeed seconds; a tap sets isTextSpeedUp and the loop
        // stops before the next character.
        for (var i = 0; i < text.Length; ++i)
        {
            if (isTextSpeedUp)
            {
                break;
            }

            dialogueText.text += text[i];
            yield return new WaitForSeconds(textTypingSpeed);

            // A positive height delta means the text has outgrown its box: the scrollbar is shown,
            // the box narrows and the text is offset by its size delta.
            if (dialogueText.rectTransform.sizeDelta.y > 0.0f)
            {
                dialogueScrollbar.SetActive(true);
                dialogue.anchorMax = new Vector2(0.93f, dialogue.anchorMax.y);
                dialogueText.rectTransform.anchoredPosition = dialogueText.rectTransform.sizeDelta;
            }
        }

        // Rewrites the whole line so that a line cut short by a tap still ends complete.
        dialogueText.text = string.Empty;
        dialogueText.text += character + System.Environment.NewLine;
        dialogueText.text += text;

        yield return new WaitForSeconds(0.1f);

        // The overflow check is repeated after the short wait, since the full text was only just
        // set.
        if (dialogueText.rectTransform.sizeDelta.y > 0.0f)
        {
            dialogueScrollbar.SetActive(true);
            dialogue.anchorMax = new Vector2(0.93f, dialogue.anchorMax.y);
        }

        isTextSpeedUp = false;
        isTyping = false;
        // The index moves on but isProgressLocked stays true, so the next line waits for
        // ProgressDialogue.
        currentLineIndex++;
    }

    /// <summary>
    /// Raises the speaker's shadow Image to full alpha and hides the other slot's; if neither slot
    /// shows the named sprite, nothing changes.
    /// </summary>
    void HighlightCharacter(string character)
    {
        if (characterLeftSprite.sprite != null && characterLeftSprite.sprite.name.Equals(character))
        {
            characterLeft.CrossFadeAlpha(1.0f, 0.1f, false);
            characterRight.CrossFadeAlpha(0.0f, 0.1f, false);
        }
        else if (characterRightSprite.sprite != null && characterRightSprite.sprite.name.Equals(character))
        {
            characterRight.CrossFadeAlpha(1.0f, 0.1f, false);
            characterLeft.CrossFadeAlpha(0.0f, 0.1f, false);
        }
    }

    /// <summary>
    /// Hides all dialogue UI and empties both slots, which also frees them for AddCharacter, since
    /// it tests whether the shadow Images are active.
    /// </summary>
    void ResetLocation()
    {
        dialogueText.text = string.Empty;
        dialogue.gameObject.SetActive(false);
        dialogueScrollbar.SetActive(false);

        skipButton.SetActive(false);
        optionsButton.SetActive(false);

        characterLeft.gameObject.SetActive(false);
        characterLeft.sprite = null;
        characterRight.gameObject.SetActive(false);
        characterRight.sprite = null;

        characterLeftSprite.sprite = null;
        characterRightSprite.sprite = null;

        background.sprite = null;
    }

    /// <summary>
    /// While a line is typing this only asks for the full text; once typing has ended it unlocks
    /// progress so Update runs the next line.
    /// </summary>
    public void ProgressDialogue()
    {
        if (isDialogue)
        {
            if(isTyping)
            {
                isTextSpeedUp = true;
            }
            else
            {
                isProgressLocked = false;
            }
        }
    }

    /// <summary>
    /// The typing and fade waits run on scaled time, so with timeScale 0 they pause along with the
    /// game.
    /// </summary>
    public void Options()
    {
        optionsCanvas.SetActive(true);

        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

        Time.timeScale = 0.0f;
    }

    public void Skip()
    {
        confirmationSkip.SetActive(true);
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
    }

    public void SkipCancel()
    {
        confirmationSkip.SetActive(false);
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
    }

    public void SkipConfirm()
    {
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        LoadLevel();
    }

    public void LoadLevel()
    {
        StartCoroutine(FadeOutToLevel());
    }

    /// <summary>
    /// Reports how long the dialogue took, then either hands back to the level or fades to black,
    /// fades the music and loads the next scene.
    /// </summary>
    IEnumerator FadeOutToLevel()
    {
        string levelName = "Chapter";

        // Builds a two-digit chapter name: index 7 gives 'Chapter07', index 12 gives 'Chapter12'.
        if (Singleton<GameManager>.Instance.SelectedLevelIndex < 10)
        {
            levelName = levelName + "0" + Singleton<GameManager>.Instance.SelectedLevelIndex;
        }
        else
        {
            levelName = levelName + Singleton<GameManager>.Instance.SelectedLevelIndex;
        }

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(levelName, timeSpent);

        var properties = new Dictionary<string, object>();

        // {0:00} pads the same way, so chapter 7 is sent as '07'.
        properties.Add("chapterId", string.Format("{0:00}", Singleton<GameManager>.Instance.SelectedLevelIndex));
        properties.Add("length", timeSpent);
        UnityAnalytics.CustomEvent("dialogueLength", properties);

        // Late dialogue hands control back to the running level and ends here, so no fade or
        // scene load follows.
        if (Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
        {
            Singleton<LevelManager>.Instance.enemyPool.enabled = true;
            Singleton<LevelManager>.Instance.lockMovement = false;
            this.gameObject.SetActive(false);
            yield break;
        }

        blackFront.canvasRenderer.SetAlpha(0.0f);
        blackFront.gameObject.SetActive(true);

        blackFront.CrossFadeAlpha(1.0f, foregroundFadeOutTime, false);

        // The music fades in 0.1-second steps over the overlay's fade time: with
        // foregroundFadeOutTime 1.5 there are 15 steps, each removing a fifteenth of the starting
        // volume. A fade time under 0.1 gives 0 steps and no fade.
        int iterations = (int) (foregroundFadeOutTime * 10);
        float volume = music.volume;

        for (int i = 0; i < iterations; i++)
        {
            music.volume -= volume / iterations;
            yield return new WaitForSeconds(0.1f);
        }

        // Set before the scene load so the next scene can read it from GameManager.
        Singleton<GameManager>.Instance.isLoadingFromDialogue = true;

        if (chapterId == 31)
        {
            // The epilogue chapter leads to the epilogue; every other chapter loads the loading scene.
            Application.LoadLevel((int)Scene.Epilogue);
        }
        else
        {
            Application.LoadLevel((int)Scene.Loading);
        }
        
    }
}
