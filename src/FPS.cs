/*
 * Shows frame time and frame rate from a moving average of frame durations with smoothing factor
 * 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {
	float deltaTime = 0.0f;
	public Text text;

	void Update(){
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI(){
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		text.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
	}
}
