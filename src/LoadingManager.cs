/*
 * Shows a random background and quote while the next scene loads in the background, and lets the
 * player continue only after lockTime runs out. The target is the Dialogue scene when dialogue is
 * on, the level has no late dialogue and this load did not come from the dialogue. Otherwise it is
 * the Level scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
	public int 
		numberOfQuotes,
		numberOfBackgrounds;
	public float
		fadeInTime,
		lockTime;
	public Image
		background,
		fader;
	public Text
		quoteText,
		authorText,
		clickText,
		clickText2;
	public RectTransform 
		quoteArea;
	
	private bool
		isUnlocked;
	private Quote quote;
	private bool
		doLoadNextFrame = false;

	void Start ()
	{
		Singleton<AdMobRequest>.Instance.ShowBanner();
		fader.enabled = true;
		fader.CrossFadeAlpha (0.0f, fadeInTime, false);
		// Random.Range(0, n) + 1 picks a number from 1 to n inclusive.
		background.sprite = Resources.Load <Sprite>("Backgrounds/Quote/" + ((Random.Range(0,numberOfBackgrounds) + 1).ToString()));

		quote = new Quote (Random.Range(0, numberOfQuotes) + 1);

		quoteArea.anchoredPosition = new Vector2 (quoteArea.anchoredPosition.x, Screen.height / 4);
		// The font scales with screen width, so a width of 1080 pixels gives size 64.
		int fontSize = (int)(Screen.width * 0.06f);
		quoteText.fontSize = fontSize;
		authorText.fontSize = fontSize;
		quoteText.text = quote.quote;
		authorText.text = "- " + quote.author;

		if (Singleton<GameManager>.Instance.isLoadingFromDialogue == false && Singleton<GameManager>.Instance.SelectedLevel.LateDialogue == false && Singleton<GameManager>.Instance.showDialogue)
		{
			StartCoroutine(LevelLoaderProcess(Scene.Dialogue));
		}
		else
		{
			StartCoroutine(LevelLoaderProcess(Scene.Level));
		}
	}
	
	void Update ()
	{
		lockTime -= Time.deltaTime;
		if(lockTime <= 0 && !isUnlocked)
		{
			// Unlock sets isUnlocked at once, so Update starts it only once. The coroutine then
			// pulses both prompts forever.
			StartCoroutine(Unlock());
		}
	}
	
	IEnumerator Unlock()
	{
		isUnlocked = true;

		clickText.canvasRenderer.SetAlpha(0);
		clickText2.canvasRenderer.SetAlpha(0);
		clickText.fontSize = (int)(Screen.width * 0.05f);
		clickText2.fontSize = (int)(Screen.width * 0.05f);
		clickText.enabled = true;
		clickText2.enabled = true;
		while (true)
		{
			clickText.CrossFadeAlpha(1,1,false);
			clickText2.CrossFadeAlpha(1,1,false);
			yield return new WaitForSeconds (1f);
			clickText.CrossFadeAlpha(0,1,false);
			clickText2.CrossFadeAlpha(0,1,false);
			yield return new WaitForSeconds (1f);
		};
	}
	
	public void StartLevel()
	{
		if(isUnlocked)
		{
			doLoadNextFrame = true;
		}
	}
	
	IEnumerator LevelLoaderProcess(Scene scene)
	{
		yield return new WaitForSeconds(fadeInTime);
		AsyncOperation status = Application.LoadLevelAsync((int)scene);

		// Holding activation keeps the loaded scene waiting until StartLevel sets doLoadNextFrame,
		// which is polled every 0.1 s.
		status.allowSceneActivation = false;

		while(!doLoadNextFrame)
		{
			yield return new WaitForSeconds(0.1f);
		}

		status.allowSceneActivation = true;
	}
}
