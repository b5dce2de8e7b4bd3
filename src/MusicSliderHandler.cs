/*
 * Keeps the attached Slider showing the music volume: set from the SoundManager at Start, then
 * updated on each MusicVolumeChanged event until OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSliderHandler : MonoBehaviour
{
	Slider slider;
	
	void Start() 
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged += OnMusicVolumeChanged;
		
		slider = GetComponent<Slider>();
		
		slider.value = Singleton<SoundManager>.Instance.MusicVolume;
	}
	
	void OnDestroy()
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged -= OnMusicVolumeChanged;
	}

	public void OnMusicVolumeChanged(object source, MusicVolumeEventArgs e)
    {
		if (slider)
        {
			slider.value = e.Volume;
		}
	}
}
