/*
 * Applies the SoundManager music volume to the attached AudioSource at Start and on every
 * MusicVolumeChanged event until OnDestroy unsubscribes.
 */
using UnityEngine;

public class MusicVolumeSetter : MonoBehaviour
{
	private AudioSource audioSource;

	void Start() {
		Singleton<SoundManager>.Instance.MusicVolumeChanged += OnMusicVolumeChanged;
		
		audioSource = GetComponent<AudioSource>();
		// Ignoring the listener volume lets this setting alone control the music's loudness.
		audioSource.ignoreListenerVolume = true;
		audioSource.volume = Singleton<SoundManager>.Instance.MusicVolume;
	}
	
	void OnDestroy()
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged -= OnMusicVolumeChanged;
	}

	public void OnMusicVolumeChanged(object source, MusicVolumeEventArgs e) {
		if (audioSource) {
			audioSource.volume = e.Volume;
		}
	}
}
