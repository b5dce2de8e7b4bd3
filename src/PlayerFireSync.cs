/*
 * Fires cannon groups in turn: when the timer runs out and fireFlag is set, every cannon of the
 * current sequence spawns a bullet with its own rotation, one sound plays and the index moves on,
 * wrapping to 0.
 */
using UnityEngine;

public class PlayerFireSync : MonoBehaviour
{
    public Sequence[] sequences;

    float timer;
	bool isFiring;
    SpaceshipController spaceshipController;
    int index;

    void Start()
    {
        spaceshipController = GetComponent<SpaceshipController>();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0 && !isFiring && spaceshipController.fireFlag)
        {
            isFiring = true;
            foreach (Cannon cannon in sequences[index].cannons)
            {
                Instantiate(cannon.bullet, cannon.transform.position, cannon.transform.rotation);
            }

            Singleton<SoundManager>.Instance.weapons[sequences[index].weaponSound.ToString()].Play();

            if (index + 1 == sequences.Length)
            {
                index = 0;
                // The delay set here is the timeToFire of the sequence about to fire next, so the
                // wait before sequence 1 is sequence 1's own timeToFire.
                timer = sequences[index].timeToFire;
            }
            else
            {
                index++;
                timer = sequences[index].timeToFire;
            }

            isFiring = false;
        }
    }
}
