/*
 * Drives enemy gunfire: on enable, each cannon with a transform waits its first-fire delay, then
 * repeatedly waits timeToFire and fires a burst, each shot playing the cannon's weapon sound and
 * spawning a bullet turned 180 degrees plus its spread. With reset set, all loops stop every 60
 * seconds and restart from their initial delays. Disabling the object stops every loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFireAsync : MonoBehaviour {

    public Cannon[] cannons;
    public bool reset;

    void OnEnable()
    {
        foreach (Cannon cannon in cannons)
        {
            if (cannon.transform != null)
            {
                StartCoroutine(StartDelay(cannon));
            }
        }

        if (reset)
        {
            StartCoroutine(CoroutineReset());
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator StartDelay(Cannon cannon)
    {
        yield return new WaitForSeconds(cannon.firstFireDelay);

        StartCoroutine(FireCannon(cannon));
    }

    IEnumerator FireCannon(Cannon cannon)
    {
        yield return new WaitForSeconds(cannon.timeToFire);

        Singleton<SoundManager>.Instance.weapons[cannon.weaponSound.ToString()].Play();
        Instantiate(cannon.bullet, cannon.transform.position, Quaternion.Euler(0.0f, 0.0f, 180.0f + cannon.spread));

        // The first shot is fired above, so burst.number 3 gives three shots burst.time apart, and
        // 0 or 1 gives one.
        for (var i = 1; i < cannon.burst.number; ++i)
        {
            yield return new WaitForSeconds(cannon.burst.time);

            Singleton<SoundManager>.Instance.weapons[cannon.weaponSound.ToString()].Play();
            Instantiate(cannon.bullet, cannon.transform.position, Quaternion.Euler(0.0f, 0.0f, 180.0f + cannon.spread));
        }

        StartCoroutine(FireCannon(cannon));
    }

    IEnumerator CoroutineReset()
    {
        yield return new WaitForSeconds(60.0f);

        StopAllCoroutines();
        OnEnable();
    }
}
