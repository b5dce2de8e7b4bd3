/*
 * Drives the main menu: button handlers open and close the settings, credits, reset-progress and
 * quit panels, each with a click sound, and Escape closes whichever one is on top. Starting a new
 * game or continuing runs a coroutine that fades a full-screen image to opaque while stepping the
 * music volume down, then loads the next scene. A new game first wipes the progress held by the
 * GameManager singleton and saves it only after the fade, so the reset and the save happen
 * together just before the Prologue scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class MenuManager : MonoBehaviour
{
	public float fadeOutTime; 
	public Button continueGame;
	public Image fader, blackFader;
	public AudioSource music;
	public GameObject resetProgressWindow, quitWindow, settings, canvasCredits, particles, particlesBackground;
	// Use this for initialization
	void Start ()
    {
        // The Continue button is made interactable only when at least one level is unlocked;
        // otherwise it keeps the state set on the button.
        if (Singleton<GameManager>.Instance.LevelUnlocked > 0)
        {
            continueGame.interactable = true;
        }
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes one panel per press, checked in this order: settings, credits, reset
            // confirmation, quit confirmation. With none open it opens the quit confirmation, so a
            // second press closes it again.
            if (settings.activeSelf)
            {
                Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
                settings.SetActive(false);
                particles.SetActive(false);
				particlesBackground.SetActive(false);
            }
            else if (canvasCredits.activeSelf)
            {
                Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
                canvasCredits.SetActive(false); 
                particles.SetActive(false);
				particlesBackground.SetActive(false);
            }
            else if (resetProgressWindow.activeSelf)
            {
                Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
                resetProgressWindow.SetActive(false);
            }
            else if (quitWindow.activeSelf)
            {
                Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				quitWindow.SetActive(false);
            }
            else
            {
                Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        		quitWindow.SetActive(true);
            }
        }
	}

	public void NewGame()
    {
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

        // With no unlocked level there is nothing to lose, so the game starts at once; otherwise
        // the reset confirmation is shown and ResetProgressConfirm starts the same fade.
        if(Singleton<GameManager>.Instance.LevelUnlocked <= 0) 
		{
			StartCoroutine(FadeOutNewGame());
		}
        else
        {
            resetProgressWindow.SetActive(true);
        }
	}

    public void Continue() 
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOutContinue());
	}

	public void Settings()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		settings.SetActive(true);
		particles.SetActive(true);
		particlesBackground.SetActive(true);
	}

    public void Credits()
    {
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        canvasCredits.SetActive(true);
        particles.SetActive(true);
		particlesBackground.SetActive(true);
    }

    public void Quit() 
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        quitWindow.SetActive(true);
	}

    public void RateMe()
    {
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        Application.OpenURL("market://details?id=com.SoldetixEntertainment.ValkyrieSkiesLite");
    }

	public void GoAdFree()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        Application.OpenURL("market://details?id=com.SoldetixEntertainment.ValkyrieSkiesPro");
    }

    public void ResetProgressConfirm() 
    {
		StartCoroutine(FadeOutNewGame());
	}

	public void ResetProgressCancel()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		resetProgressWindow.SetActive(false);
	}

    public void CreditsClose() 
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
        canvasCredits.SetActive(false);
        particles.SetActive(false);
		particlesBackground.SetActive(false);
	}

    public void QuitConfirm() 
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		Application.Quit();
	}

    public void QuitCancel()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		quitWindow.SetActive(false);
	}

    IEnumerator FadeOutNewGame() 
    {
		GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "NewGame");
        Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        // Clears the first 30 level scores; LevelScore must hold at least 30 entries.
        for (int i = 0; i < 30; i++)
        {
            Singleton<GameManager>.Instance.LevelScore[i] = 0;
        }

        // Writes false for every SpaceshipType value from 0 to Count - 1, then the lines below
        // unlock and select only Skyhawk.
        for (int i = 0; i < Singleton<GameManager>.Instance.spaceships.Count; i++)
        {
            Singleton<GameManager>.Instance.spaceships[(SpaceshipType)i] = false;
        }

		Singleton<GameManager>.Instance.LevelUnlocked = 1;
		Singleton<GameManager>.Instance.SelectedLevelIndex = 1;
        Singleton<GameManager>.Instance.showDialogue = true;
        Singleton<GameManager>.Instance.spaceships[SpaceshipType.Skyhawk] = true;
        Singleton<GameManager>.Instance.selectedSpaceship = SpaceshipType.Skyhawk;

        fader.canvasRenderer.SetAlpha(0.0f);
        fader.gameObject.SetActive(true);
        fader.CrossFadeAlpha(1.0f, fadeOutTime, false);
        float volume = music.volume;
        // Volume is lowered in 0.1 s steps: with fadeOutTime 2 there are 20 steps, each taking a
        // twentieth of the starting volume, reaching about zero as the image turns opaque. A
        // fadeOutTime below 0.1 gives 0 steps and the scene loads at once.
        int iterations = (int)(fadeOutTime * 10);
        for (int i = 0; i < iterations; i++)
        {
            music.volume -= (volume / iterations);
            yield return new WaitForSeconds(0.1f);
        }
		
        // Saving happens only after the fade, right before the scene change.
        Singleton<GameManager>.Instance.SaveData();
		Application.LoadLevel((int)Scene.Prologue);
	}

    IEnumerator FadeOutContinue() 
    {
		// Alpha is set to 0 before activating so the cross-fade starts from transparent; the
		// volume ramp below matches FadeOutNewGame but loads ProgressScreen and saves nothing.
		blackFader.canvasRenderer.SetAlpha(0.0f);
		blackFader.gameObject.SetActive(true);
		blackFader.CrossFadeAlpha(1.0f, fadeOutTime, false);
		float volume = music.volume;
		int iterations = (int)(fadeOutTime * 10);
		for(int i = 0; i < iterations; i++)
		{
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
        }
      
		Application.LoadLevel((int)Scene.ProgressScreen);
	}
}
