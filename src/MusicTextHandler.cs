/*
 * Shows the music volume as a whole percentage in the attached Text, refreshed on each
 * MusicVolumeChanged event until OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicTextHandler : MonoBehaviour 
{
	Text text;
	
	void Start() 
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged += OnMusicVolumeChanged;
		
		text = GetComponent<Text>();
		
		// The {0:0} format rounds, so a volume of 0.456 displays as 46.
		text.text = string.Format("{0:0}", Singleton<SoundManager>.Instance.MusicVolume * 100);
	}
	
	void OnDestroy()
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged -= OnMusicVolumeChanged;
	}

	public void OnMusicVolumeChanged(object source, MusicVolumeEventArgs e) 
	{
		if (text)
			text.text = string.Format("{0:0}", e.Volume * 100);
	}
}
