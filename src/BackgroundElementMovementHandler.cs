/*
 * Drifts and grows a background element for a fixed time. Start runs one coroutine per positive
 * duration, each stepping fps times a second and applying its per-second rate times the step
 * interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundElementMovementHandler : MonoBehaviour {

	public Vector2 transformPerSecond;
	public int transformDuration;

	public float scalePerSecond;
	public int scaleDuration;

	float transformInterval;
	public float fps = 20;

	void Start () {

		transformInterval = 1f / fps;
		if (transformDuration > 0)
			StartCoroutine (Transform());
		if (scaleDuration > 0)
			StartCoroutine (Scale());
	}

	IEnumerator Transform()
	{
		// Steps equal duration times fps, e.g. 3 s at 20 fps gives 60 steps of 0.05 s.
		for (int i = 0; i < transformDuration*fps; i++) {
			transform.Translate(transformPerSecond*transformInterval);
			yield return new WaitForSeconds (transformInterval);
		}
	}

	IEnumerator Scale()
	{
		for (int i = 0; i < scaleDuration*fps; i++) {
			transform.localScale += new Vector3(scalePerSecond,scalePerSecond) * transformInterval;
			yield return new WaitForSeconds (transformInterval);
		}
	}
		
}
