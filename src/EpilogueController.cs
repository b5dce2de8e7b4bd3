/*
 * Runs the epilogue screen: it hides the ad banner, fades in from the fader image, then scrolls
 * the story text upward until its y position reaches the text's preferred height, and after that
 * reveals a button. OpenCredits and OpenMainMenu play a click and start fade coroutines. One swaps
 * to the credits view while the fader hides it; the other darkens the screen while lowering the
 * music, then loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EpilogueController : MonoBehaviour {
    public float fadeInTime;
    public float fadeOutTime;
    public float scrollingSpeed;
    public Image fader;
    public Text text;
    public Text creditsText;
    public GameObject button;
    public AudioSource music;
    public GameObject credits;
    public GameObject particles;
    public GameObject particlesBackground;
    private bool isScrolling = true;
    public bool IsScrolling
    {
        get
        {
            return this.isScrolling;
        }
        set
        {
            this.isScrolling = value;
        }
    }
    void Start() {
        AdMobRequest.Instance.HideBanner();
        StartCoroutine(FadeIn());
        // Font sizes follow the screen: a 1080-pixel-high screen gives 37 for the story, and a
        // 1920-pixel-wide one gives 96 for the credits, truncated by the int cast.
        text.fontSize = (int)(Screen.height * 0.035f);
        creditsText.fontSize = (int)(Screen.width * 0.05f);
    }
    void Update() {
        if (isScrolling && text.rectTransform.position.y <= text.preferredHeight) {
            text.rectTransform.position = text.rectTransform.position + new Vector3(0, scrollingSpeed) * Time.deltaTime;
        }
        else if (text.rectTransform.position.y >= text.preferredHeight) {
            button.SetActive(true);
        }
    }
    IEnumerator FadeIn() {
        fader.gameObject.SetActive(true);
        fader.CrossFadeAlpha(0, fadeInTime, false);
        yield return new WaitForSeconds(fadeInTime);
        fader.gameObject.SetActive(false);
    }
    public void OpenCredits() {
        SoundManager.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        StartCoroutine(FadeToCredits());
    }
    IEnumerator FadeToCredits() {
        // Alpha is reset to zero first so the cross-fade starts transparent and darkens the screen
        // before the view is swapped.
        fader.canvasRenderer.SetAlpha(0);
        fader.gameObject.SetActive(true);
        fader.CrossFadeAlpha(1, fadeOutTime, false);
        yield return new WaitForSeconds(fadeOutTime);

        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        credits.SetActive(true);
        particles.SetActive(true);
        particlesBackground.SetActive(true);

        fader.CrossFadeAlpha(0, fadeInTime, false);
        yield return new WaitForSeconds(fadeInTime);
        fader.gameObject.SetActive(false);
    }
    public void OpenMainMenu() {
        SoundManager.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
        StartCoroutine(FadeToMainMenu());
    }
    IEnumerator FadeToMainMenu() {
        fader.canvasRenderer.SetAlpha(0);
        fader.gameObject.SetActive(true);
        fader.CrossFadeAlpha(1, fadeOutTime, false);

        float vol = music.volume;
        // Volume falls in 0.1-second steps: a fadeOutTime of 2 gives 20 steps, each removing a
        // twentieth of the start volume; below 0.1 the loop is skipped and the scene loads at
        // once.
        int times = (int)(fadeOutTime * 10);

        for (int i = 0; i < times; i++) {
            music.volume -= (vol / times);
            yield return new WaitForSeconds(.1f);
        }
        Application.LoadLevel((int)Scene.MainMenu);
    }
}
