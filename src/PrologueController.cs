/*
 * Plays the prologue: after a fade-in, the text scrolls upward at scrollingSpeed until its
 * position reaches its preferred height, then the button appears; pressing it fades the picture
 * and music out and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PrologueController : MonoBehaviour {

	public float fadeInTime, fadeOutTime, scrollingSpeed;
	public Image fader;
	public Text text;
	public bool IsScrolling { get { return isScrolling; } set { isScrolling = value; } }
	bool isScrolling = true;
	public GameObject button;
	public AudioSource music;

	void Start () 
	{
		Singleton<AdMobRequest>.Instance.HideBanner();
		StartCoroutine(FadeIn());
		// Font size is 3.5% of screen height, 67 on a 1920-pixel screen.
		text.fontSize = (int)(Screen.height * 0.035f);
	}

	void Update () 
	{
		// Scrolling is frame-rate independent through Time.deltaTime; setting IsScrolling false
		// stops the text, and the button then shows only if the text had already reached the
		// height.
		if (isScrolling && text.rectTransform.position.y <= text.preferredHeight)
        {
			text.rectTransform.position += new Vector3 (0, scrollingSpeed) * Time.deltaTime;
		}
		else if (text.rectTransform.position.y >= text.preferredHeight)
		{
			button.SetActive(true);
		}
    }

	IEnumerator FadeIn() 
	{
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(0.0f, fadeInTime, false);
		yield return new WaitForSeconds(fadeInTime);
		fader.gameObject.SetActive(false);
	}

	public void StartLevel()
    {
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		StartCoroutine(FadeOutToLevel());
	}
	
	IEnumerator FadeOutToLevel() 
	{
		fader.canvasRenderer.SetAlpha(0.0f);
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(1.0f, fadeOutTime, false);
		float volume = music.volume;
		int iterations = (int)(fadeOutTime * 10);
		for(int i = 0; i < iterations; i++) {
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
		}

		// Levels with a late dialogue go straight to the loading scene; the rest go to the dialogue first.
		if (Singleton<GameManager>.Instance.SelectedLevel.LateDialogue)
		{
			Application.LoadLevel((int)Scene.Loading);
		}
		else
		{
			Application.LoadLevel((int)Scene.Dialogue);
		}

    }
}
