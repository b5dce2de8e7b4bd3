/*
 * Sizes the given RectTransform to half the screen width and height at start.
 */
using UnityEngine;

public class CharacterRightHandler : MonoBehaviour {

	public RectTransform rect;
	public RectTransform charLeft;

	void Start ()
	{
		rect.sizeDelta = new Vector2 (Screen.width * 0.5f, Screen.height* 0.5f);
	}

}
