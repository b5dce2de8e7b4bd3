/*
 * Swaps an image between sound-on and sound-off sprites, showing off only at exactly zero volume,
 * once at start and again on each SoundVolumeChanged event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundIconHandler : MonoBehaviour
{
	public Image image;
	public Sprite soundOnImage;
	public Sprite soundOffImage;

	// Use this for initialization
	void Start ()
	{
		SoundManager.Instance.SoundVolumeChanged += OnSoundVolumeChanged;
		if (SoundManager.Instance.SoundVolume == 0.0f) {
			image.sprite = soundOffImage;
		}
		else {
			image.sprite = soundOnImage;
		}


	}
	void OnDestroy ()
	{
		// Unsubscribing stops the manager's event from calling this handler after destruction.
		SoundManager.Instance.SoundVolumeChanged -= OnSoundVolumeChanged;
	}

	public void OnSoundVolumeChanged(object source, SoundVolumeEventArgs e)
	{
		if (image) {
			if (e.Volume == 0.0f) {
				image.sprite = soundOffImage;

			}
			else {
				image.sprite = soundOnImage;
			}
		}

	}
}
