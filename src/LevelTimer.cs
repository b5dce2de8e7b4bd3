using UnityEngine;
using UnityEngine.UI;

public class LevelTimer : MonoBehaviour {

	Text text;
	float time;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Elapsed time freezes while isSuccessCoruoutineActive is set, but the text still
		// refreshes every frame.
		if (!Singleton<LevelManager>.Instance.isSuccessCoruoutineActive)
			time += Time.deltaTime;



		text.text = string.Format ("{0:0.00}",time);

	}

}
