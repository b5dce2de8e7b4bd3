/*
 * Grows an attached particle system over time: each second it adds emissionIncAmount to the
 * emission rate for emissionIncDuration steps and sizenIncAmount to the start size for
 * sizeIncDuration steps, the two coroutines running side by side.
 */
using UnityEngine;
using System.Collections;

public class ParticleSystemChangeOverTime : MonoBehaviour
{
    ParticleSystem particleSystem;
    public int emissionIncDuration;
    public float emissionIncAmount;
    public int sizeIncDuration;
    public float sizenIncAmount;

	void Start ()
    {
        particleSystem = GetComponent<ParticleSystem>();

        if(emissionIncDuration > 0)
        {
            StartCoroutine(IncreaseEmission());
        }

        if (sizeIncDuration > 0)
        {
            StartCoroutine(IncreaseSize());
        }
	}

    IEnumerator IncreaseEmission()
    {
        for(int i = 0; i < emissionIncDuration; i++)
        {
            // The first increase lands at once: duration 5 and amount 10 give +50 over about 4
            // seconds.
            particleSystem.emissionRate += emissionIncAmount;
            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator IncreaseSize()
    {
        for (int i = 0; i < sizeIncDuration; i++)
        {
            particleSystem.startSize += sizenIncAmount;
            yield return new WaitForSeconds(1.0f);
        }
    }
}
