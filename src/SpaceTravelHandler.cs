/*
 * Runs the space travel transition: clears particles, triggers the SpaceTravel animation, fades
 * the music out over about two seconds, then stops the particles and loads the Loading scene.
 */
using UnityEngine;
using System.Collections;

public class SpaceTravelHandler : MonoBehaviour
{
	public AudioSource music;
	public Animator animator;
    public ParticleSystem particleSystem;

    public void StartTravel()
    {
        particleSystem.Clear();
		animator.SetTrigger("SpaceTravel");
		StartCoroutine(StartLevel());
    }

	private IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(0.1f);
		float animationLength = 2.0f;
		float volume = music.volume;
		int iterations = (int)(animationLength * 10);
		for (int i = 0; i < iterations; i++)
		{
			// Twenty steps each remove a twentieth of the starting volume, e.g. 1.0 drops by 0.05
			// every 0.1 s to about 0.
			music.volume -= volume / iterations;
			yield return new WaitForSeconds(0.1f);
		}
        particleSystem.Stop();
        particleSystem.Clear();
        
        GameManager.Instance.SelectedLevelIndex = GameManager.Instance.SelectedLevelIndex;
        GameManager.Instance.isLoadingFromDialogue = false;
        Application.LoadLevel((int)Scene.Loading);
		
	}
}
