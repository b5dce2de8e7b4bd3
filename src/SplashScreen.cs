/*
 * Fades the fader image out over faderTime while a coroutine waits splashTime, then loads the main
 * menu using its Scene enum value, 1, as the build index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	public float faderTime;
	public float splashTime;
	public Image fader;

	// Use this for initialization
	void Start ()
	{
		fader.enabled = true;
		fader.CrossFadeAlpha(0, faderTime, false);
		StartCoroutine(LoadMainMenu());
	}
	
	private IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(splashTime);
		Application.LoadLevel((int)Scene.MainMenu);
	}
}
