/*
 * Runs the in-game options overlay: buttons open confirmation dialogs or settings, confirmations
 * fade to another scene or quit, and Escape or the Menu key close things. Escape closes one layer
 * per press, innermost first, and resumes play when nothing else is open; Resume and the fade
 * restore Time.timeScale to 1. The level-select, main-menu and restart dialogs and the particle
 * objects are null-checked, so a scene may leave them unassigned, while settings, confirmQuit,
 * fader and music must be set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour
{
	public float fadeOutTime;
	public GameObject settings, confirmLevelSelect, confirmMainMenu, confirmRestart, confirmQuit, particles, particlesBackground;
	public Image fader;
	public AudioSource music;
	
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// Order of checks: level-select, main-menu, restart and quit confirmations, then
			// settings, then the overlay itself.
			if (confirmLevelSelect && confirmLevelSelect.activeSelf == true)
            {
				Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				confirmLevelSelect.SetActive(false);
			}
            else if (confirmMainMenu && confirmMainMenu.activeSelf == true)
            {
				Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				confirmMainMenu.SetActive(false);			
			}
            else if (confirmRestart && confirmRestart.activeSelf == true)
            {
				Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				confirmRestart.SetActive(false);			
			}
			else if (confirmQuit.activeSelf == true)
            {
				Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				confirmQuit.SetActive(false);			
			}
            else if (settings.activeSelf == true)
            {
				Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
				// Closing settings with Escape saves the player preferences before hiding the
				// panel.
				Singleton<GameManager>.Instance.SavePlayerPrefs();
				settings.SetActive(false);

                if (particles)
                {
                    particles.SetActive(false);
                }

                if (particlesBackground)
                {
                    particlesBackground.SetActive(false);
                }
			}
            else if (this.gameObject.activeSelf == true)
            {
				Resume();
			}
        }

        // The Menu key closes settings if open and hides the whole overlay in one press, restoring
        // normal time.
        if(Input.GetKeyDown(KeyCode.Menu))
        {
			Time.timeScale = 1.0f;
			Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();

			if (settings.activeSelf == true)
            {
				settings.SetActive(false);

                if (particles)
                {
                    particles.SetActive(false);
                }

                if (particlesBackground)
                {
                    particlesBackground.SetActive(false);
                }
			}

			this.gameObject.SetActive(false);
		}
	}
	
	public void Resume()
    {
		Time.timeScale = 1.0f;
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		// Deactivating the overlay also stops its Update, so Escape and Menu are handled here only
		// while it is shown.
		this.gameObject.SetActive (false);
	}
	
	public void OpenSettings()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		settings.SetActive (true);
		
		if (particles)
        {
			particles.SetActive (true);
		}
		
		if (particlesBackground)
        {
			particlesBackground.SetActive (true);
		}
	}
	
	public void LevelSelect()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		confirmLevelSelect.SetActive (true);
	}
	
	public void MainMenu () {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		confirmMainMenu.SetActive (true);
	}
	
	public void Quit()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		confirmQuit.SetActive (true);
	}
	
	public void ConfirmLevelSelect()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        // Confirmations reuse the one FadeOut coroutine, passing the target scene as its argument.
        StartCoroutine(FadeOut(Scene.ProgressScreen));
    }
	
	public void CancelLevelSelect()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		confirmLevelSelect.SetActive(false);
	}
	
	public void ConfirmMainMenu()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOut(Scene.MainMenu));
	}
	
	public void CancelMainMenu()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		confirmMainMenu.SetActive(false);
	}
	
	public void ConfirmQuit()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		Application.Quit();
	}
	
	public void CancelQuit()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		confirmQuit.SetActive(false);
	}

	IEnumerator FadeOut(Scene scene) 
	{
		// Time is restored first because time may be stopped while this overlay is open, and both
		// WaitForSeconds and this cross-fade follow scaled time, so at a timeScale of 0 the fade
		// would never finish.
		Time.timeScale = 1.0f;
		fader.canvasRenderer.SetAlpha(0.0f);
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(1.0f, fadeOutTime, false);
		float volume = music.volume;
		// With fadeOutTime 1.5 there are 15 steps of 0.1 s, each removing a fifteenth of the
		// starting volume.
		int iterations = (int)(fadeOutTime * 10);
		for(int i = 0; i < iterations; i++) {
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
		}
		Application.LoadLevel((int)scene);
	}
}
