using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the on or off music sprite, updated whenever the music volume changes.
/// </summary>
public class MusicIconHandler : MonoBehaviour 
{
    public Image image;
    public Sprite musicOnImage, musicOffImage;

	void Start ()
	{
		// Subscribed for the object's lifetime and removed in OnDestroy; the handler also checks
		// that the image still exists.
		Singleton<SoundManager>.Instance.MusicVolumeChanged += OnMusicVolumeChanged;

		if (Singleton<SoundManager>.Instance.MusicVolume == 0)
        {
			image.sprite = musicOffImage;
		}
        else
        {
			image.sprite = musicOnImage;
		}
	}
	
	void OnDestroy ()
	{
		Singleton<SoundManager>.Instance.MusicVolumeChanged -= OnMusicVolumeChanged;
	}

	public void OnMusicVolumeChanged(object source, MusicVolumeEventArgs e)
	{
        if (image)
        {
			if (e.Volume == 0)
            {
				image.sprite = musicOffImage;
			}
            else
            {
				image.sprite = musicOnImage;
			}
		}
   	}
}
