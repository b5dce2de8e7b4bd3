/*
 * Fires each cannon on its own cooldown: timers count down every frame, and while the ship's
 * fireFlag is set each cannon whose timer has run out plays its sound, spawns its bullet and
 * restarts its timer.
 */
using UnityEngine;

public class PlayerFireAsync : MonoBehaviour
{
    public Cannon[] cannons;

    float[] timer;
    bool isFiring;
    SpaceshipController spaceshipController;
    int index;

	void Start ()
	{
		spaceshipController = GetComponent<SpaceshipController>();
        timer = new float[cannons.Length];
        for(int i = 0; i < cannons.Length; i++)
        {
            // Timers start full, so no cannon fires until its timeToFire has passed after Start.
            timer[i] = cannons[i].timeToFire;
        }
		
	}
	
	void Update ()
	{
        for(int i = 0; i < cannons.Length; i++)
        {
            timer[i] -= Time.deltaTime;
        }
        if (!isFiring && spaceshipController.fireFlag)
        {
            isFiring = true;
            for (int i = 0; i < cannons.Length; i++)
            {
                if (timer[i] <= 0)
                {
                    Singleton<SoundManager>.Instance.weapons[cannons[i].weaponSound.ToString()].Play();
                    timer[i] = cannons[i].timeToFire;
                    // The bullet's rotation is only the cannon's spread angle around z, not the
                    // cannon's own rotation.
                    Instantiate(cannons[i].bullet, cannons[i].transform.position, Quaternion.Euler(0, 0, cannons[i].spread));
                }
            }
            isFiring = false;
		}
	}
}
