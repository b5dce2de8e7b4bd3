/*
 * Drives the settings panel by forwarding to shared managers. Volumes and the music and sound
 * toggles go to SoundManager, and the vibration flag goes to GameManager. Each button handler
 * first plays a click sound. Back saves player prefs before hiding the panel and its particle
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
	public Toggle vibrations;

	public GameObject particles;
	public GameObject particlesBackground;

	// Use this for initialization
	void Start ()
	{
		vibrations.isOn = GameManager.Instance.Vibrations;
	}

	#region Music Volume
	public float MusicVolume
	{
		get { return SoundManager.Instance.MusicVolume; }
		set { SoundManager.Instance.MusicVolume = value; }
	}
	#endregion

	#region Sound Volume
	public float SoundVolume
	{
		get { return SoundManager.Instance.SoundVolume; }
		set { SoundManager.Instance.SoundVolume = value; }
	}
	#endregion

	#region Method: ToggleMusic()
	public void ToggleMusic()
	{
		// The key is the enum name, so clickSounds must contain an AudioSource named ClickTick, or
		// the SortedList indexer throws KeyNotFoundException.
		SoundManager.Instance.clicks[ClickSound.ClickTick.ToString()].Play();
		SoundManager.Instance.ToggleMusic();
	}
	#endregion

	#region Method: ToggleSound()
	public void ToggleSound()
	{
		SoundManager.Instance.clicks[ClickSound.ClickTick.ToString()].Play();
		SoundManager.Instance.ToggleSound();
	}
	#endregion

	#region Method: ToggleVibratios()
	public bool Vibrations
	{
		get { return GameManager.Instance.Vibrations; }
		set { GameManager.Instance.Vibrations = value; }
	}
    /// <summary>
    /// Only plays the click; the flag itself changes through the Vibrations property setter.
    /// </summary>
    public void ToggleVibrations()
    {
		SoundManager.Instance.clicks[ClickSound.ClickTick.ToString()].Play();
    }
    #endregion

    public void Back()
	{
		SoundManager.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
		GameManager.Instance.SavePlayerPrefs();
		gameObject.SetActive(false);
		// Unity's object truth test skips particle objects left unassigned.
		if (particles)
		{
			particles.SetActive(false);
		}
		if (particlesBackground)
		{
			particlesBackground.SetActive(false);
		}
	}
}
