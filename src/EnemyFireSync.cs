/*
 * Fires an enemy's cannons in a repeating cycle of volleys. Enabling the component starts a
 * coroutine that waits for a sequence's delay, spawns one bullet per cannon at that cannon's
 * position and rotation, plays the sequence's weapon sound, then starts itself for the next
 * sequence, wrapping to the first after the last.
 */
using UnityEngine;
using System.Collections;

public class EnemyFireSync : MonoBehaviour {
    public Sequence[] sequences;

    void OnEnable() {
        StartCoroutine(FireSequence(0));
    }

    void OnDisable() {
        StopAllCoroutines();
    }

    /// <summary>
    /// Each step starts a fresh coroutine instead of looping, so StopAllCoroutines in OnDisable
    /// ends the chain; sequences must not be empty, since index 0 is read at once.
    /// </summary>
    IEnumerator FireSequence(int index) {
        yield return new WaitForSeconds(sequences[index].timeToFire);
        foreach (Cannon cannon in sequences[index].cannons) {
            Instantiate(cannon.bullet, cannon.transform.position, cannon.transform.rotation);
        }
        SoundManager.Instance.weapons[sequences[index].weaponSound.ToString()].Play();
        if (index + 1 == sequences.Length) {
            StartCoroutine(FireSequence(0));
        }
        else {
            StartCoroutine(FireSequence(++index));
        }
    }
}
[System.Serializable]
public class Sequence {
    public Cannon[] cannons;
    public float timeToFire;
    public WeaponSound weaponSound;
}
[System.Serializable]
public class Cannon {
    public Transform transform;
    public GameObject bullet;
    public float spread;
    public float timeToFire;
    public float firstFireDelay;
    public WeaponSound weaponSound;
    public Burst burst;
}
[System.Serializable]
public class Burst {
    public int number;
    public float time;
}
