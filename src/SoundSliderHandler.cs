using UnityEngine;
using UnityEngine.UI;

public class SoundSliderHandler : MonoBehaviour
{
	private Slider slider;

	// Use this for initialization
	void Start ()
	{
		SoundManager.Instance.SoundVolumeChanged += OnSoundVolumeChanged;
		slider = GetComponent<Slider>();
		slider.value = SoundManager.Instance.SoundVolume;
	}
	
	void OnDestroy ()
	{
		SoundManager.Instance.SoundVolumeChanged -= OnSoundVolumeChanged;
	}

	/// <summary>
	/// Skips the update once the slider is destroyed.
	/// </summary>
	public void OnSoundVolumeChanged(object source, SoundVolumeEventArgs e)
	{
		if (slider) 
		{
			slider.value = e.Volume;
		}	
	}
}
