/*
 * Runs the level-select screen: it hides the banner, fades in, sizes two grids of level buttons
 * from the screen size and pages between them by moving whole panels one screen height up or down.
 * The Menu key and OpenOptions show the options object with time stopped, and Escape closes the
 * level panel. StartLevel hands off to the SpaceTravelHandler on the particle system object and
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ProgressScreenController : MonoBehaviour
{
	public float fadeInTime, fadeOutTime;
	public RectTransform buttonsTop, buttonsBot;
	public GridLayoutGroup buttonsTopGrid, buttonsBotGrid;
	public Button buttonDown, buttonUp;
	public Image fader;
	public GameObject options, levelPanel;
	public AudioSource music;
	public GameObject particleSystem;

	void Start () 
	{
		Singleton<AdMobRequest>.Instance.HideBanner();
		StartCoroutine (FadeIn ());

		//initially
		buttonsBot.offsetMin = new Vector2 (0, -Screen.height);
		// The bottom panel starts one screen height below view; ScrollButtonsDown moves it to 0
		// and the top panel one screen up, and ScrollButtonsUp reverses this.
		buttonsBot.offsetMax = new Vector2 (0, -Screen.height);

		//set a grid of levels
		Vector2 cellSize = new Vector2 (Screen.width / 3, Screen.height / 5 - Screen.height * 0.014f);
		Vector2 spacing = new Vector2 (Screen.width * 0.07f, Screen.height * 0.03f);

		buttonsTopGrid.cellSize = cellSize - spacing;
		buttonsTopGrid.spacing = spacing;
		buttonsTopGrid.padding.left = (int)spacing.x / 2;
		buttonsTopGrid.padding.top = (int)spacing.y / 2;

		buttonsBotGrid.cellSize = cellSize - spacing;
		buttonsBotGrid.spacing = spacing;
		buttonsBotGrid.padding.left = (int)spacing.x / 2;
		buttonsBotGrid.padding.top = (int)spacing.y / 2;

	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Menu) && options.activeSelf == false)
		{
			options.SetActive (true);
			Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
			// Time stops while the options are open.
			Time.timeScale = 0.0f;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && levelPanel.activeSelf == true)
		{
			Singleton<SoundManager>.Instance.clicks[ClickSound.ClickBack.ToString()].Play();
			levelPanel.SetActive(false);
		}
	}
	
	public void ScrollButtonsDown () 
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

		buttonsTop.offsetMin = new Vector2 (0, Screen.height);
		buttonsTop.offsetMax = new Vector2 (0, Screen.height);
		buttonsBot.offsetMin = new Vector2 (0, 0);
		buttonsBot.offsetMax = new Vector2 (0, 0);
		buttonUp.gameObject.SetActive (true);
		buttonDown.gameObject.SetActive (false);
	}
	
	public void ScrollButtonsUp () 
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

		buttonsTop.offsetMin = new Vector2 (0, 0);
		buttonsTop.offsetMax = new Vector2 (0, 0);
		buttonsBot.offsetMin = new Vector2 (0, -Screen.height);
		buttonsBot.offsetMax = new Vector2 (0, -Screen.height);
		buttonDown.gameObject.SetActive (true);
		buttonUp.gameObject.SetActive (false);

	}

	IEnumerator AnimateButtonsDown()
	{
		buttonDown.gameObject.SetActive (false);
		// Moves both panels up by a thirtieth of the screen height every 0.04 s; on 1920 pixels
		// that is 31 steps of 64, 1984 in total, so the final assignments pin the panels to their
		// exact end positions.
		int step = Screen.height / 30;
		for (int i = 0; i <= Screen.height; i += step) {
			buttonsTop.offsetMin += new Vector2 (0, step);
			buttonsTop.offsetMax += new Vector2 (0, step);
			buttonsBot.offsetMin += new Vector2 (0, step);
			buttonsBot.offsetMax += new Vector2 (0, step);

			yield return new WaitForSeconds(0.04f);
		}

		buttonsTop.offsetMin = new Vector2 (0, Screen.height);
		buttonsTop.offsetMax = new Vector2 (0, Screen.height);
		buttonsBot.offsetMin = new Vector2 (0, 0);
		buttonsBot.offsetMax = new Vector2 (0, 0);

		buttonUp.gameObject.SetActive (true);
	}

	IEnumerator FadeIn() 
	{
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(0.0f, fadeInTime, false);
		yield return new WaitForSeconds(fadeInTime);
		fader.gameObject.SetActive(false);
	}

	public void OpenOptions() 
	{
		Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();
		options.SetActive(true);
		Time.timeScale = 0.0f;
	}

	public void StartLevel()
	{
		// A level starts only if the selected ship is unlocked or is the level's default ship;
		// otherwise the press does nothing, not even a sound.
		if(Singleton<GameManager>.Instance.spaceships[Singleton<GameManager>.Instance.selectedSpaceship] || Singleton<GameManager>.Instance.selectedSpaceship == Singleton<GameManager>.Instance.SelectedLevel.DefaultSpaceship)
        {
           	Singleton<SoundManager>.Instance.clicks[ClickSound.ClickForward.ToString()].Play();

			//Hide Canvas, start maneouvre and then level time
			particleSystem.GetComponent<SpaceTravelHandler>().StartTravel();
			// Deactivating this object also stops any coroutine it is still running, such as
			// FadeIn.
			gameObject.SetActive(false);
        }
	}
	
	IEnumerator FadeOutToLevel () 
	{
		fader.canvasRenderer.SetAlpha(0.0f);
		fader.gameObject.SetActive(true);
		fader.CrossFadeAlpha(1.0f, fadeOutTime, false);
		float volume = music.volume;
		// The same stepped volume fade as elsewhere: fadeOutTime 2 gives 20 steps of 0.1 s.
		int iterations = (int)(fadeOutTime * 10);
		for(int i = 0; i < iterations; i++)
        {
			music.volume -= (volume / iterations);
			yield return new WaitForSeconds(0.1f);
		}
		Singleton<GameManager>.Instance.SelectedLevelIndex = Singleton<GameManager>.Instance.SelectedLevelIndex;
		Singleton<GameManager>.Instance.isLoadingFromDialogue = false;
		Application.LoadLevel((int)Scene.Loading);
	}
	
	public void BuyFullGame()
	{
		Application.OpenURL("market://details?id=com.SoldetixEntertainment.ValkyrieSkiesPro"); 
	}
}
