/*
 * Applies sound volume as the global AudioListener.volume; Start assigns the current volume to
 * itself so the change event fires and applies it at once.
 */
using UnityEngine;

public class SoundVolumeSetter : MonoBehaviour
{
	void Start ()
	{
		SoundManager.Instance.SoundVolumeChanged += OnSoundVolumeChanged;
		SoundManager.Instance.SoundVolume = SoundManager.Instance.SoundVolume;
	}

	void OnDestroy ()
	{
		SoundManager.Instance.SoundVolumeChanged -= OnSoundVolumeChanged;
	}

	public void OnSoundVolumeChanged(object source, SoundVolumeEventArgs e)
	{
		AudioListener.volume = e.Volume;
	}
}
