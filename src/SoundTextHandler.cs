/*
 * Shows sound volume as a rounded whole percentage, e.g. 0.456 displays as 46, at start and on
 * each SoundVolumeChanged event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundTextHandler : MonoBehaviour
{
	private Text text;
	
	// Use this for initialization
	void Start ()
	{

		SoundManager.Instance.SoundVolumeChanged += OnSoundVolumeChanged;
		text = GetComponent<Text>();
		text.text = string.Format("{0:0}", SoundManager.Instance.SoundVolume * 100);

	}
	
	void OnDestroy ()
	{
		SoundManager.Instance.SoundVolumeChanged -= OnSoundVolumeChanged;
	}

	public void OnSoundVolumeChanged(object source, SoundVolumeEventArgs e)
	{
		// Skips the update once the Text component is gone.
		if (text) 
		{
			text.text = string.Format("{0:0}", e.Volume * 100);
		}
	}
}
