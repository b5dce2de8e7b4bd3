/*
 * Runs the main menu intro: the banner is shown, the fader fades out over fadeInTime, then
 * characters and spaceships fade in one after another before the buttons and logo appear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuStarter : MonoBehaviour
{
	public float fadeInTime;
	public Image fader, blackFader;
	public GameObject buttons, rateButton, adfreeButton;
	public Image background, characters, spaceships;
	public Text creditsText;
	public Image titleLogo;

	void Start ()
    {
		Singleton<AdMobRequest>.Instance.ShowBanner();
		blackFader.gameObject.SetActive(false);
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(0.0f, fadeInTime, false);
		StartCoroutine(LoadMenu());
		creditsText.fontSize = (int)(Screen.width * 0.05f);
	
	}

	IEnumerator LoadMenu()
    {
		// Timing with fadeInTime 2: characters start at 2 s, spaceships at 3 s, and buttons and
		// logo appear at 4 s, when the finished fader is deactivated.
		yield return new WaitForSeconds(fadeInTime);

		characters.canvasRenderer.SetAlpha(0.0f);
		characters.enabled = true;
		characters.CrossFadeAlpha(1.0f, fadeInTime / 2.0f, false);
		yield return new WaitForSeconds(fadeInTime / 2);

		spaceships.canvasRenderer.SetAlpha(0.0f);
		spaceships.enabled = true;
		spaceships.CrossFadeAlpha(1.0f, fadeInTime / 2.0f, false);
		yield return new WaitForSeconds(fadeInTime / 2);




		buttons.SetActive (true);
		rateButton.SetActive (true);
		adfreeButton.SetActive (true);
		fader.gameObject.SetActive(false);
        titleLogo.enabled = true;
	}
}
