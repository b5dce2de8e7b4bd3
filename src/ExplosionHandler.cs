using UnityEngine;

/// <summary>
/// Plays the explosion animation and sound, then disables the gameobject once the animation has finished (or destroys it when it has no sound).
/// </summary>
public class ExplosionHandler : MonoBehaviour
{
    public bool randomExplosionSound;
    public ExplosionSound explosionSound;
    public bool noSound;

    private Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        animator.Play("Explosion");
        if (!noSound)
        {
            if (randomExplosionSound)
            {
                // Integer Random.Range excludes the maximum, so this picks 0 to 8 and looks up
                // "Explosion0" to "Explosion8".
                int sound = Random.Range(0, 9);
                Singleton<SoundManager>.Instance.explosions["Explosion" + sound].Play();
            }
            else
            {
                // The enum member's name is the lookup key.
                Singleton<SoundManager>.Instance.explosions[explosionSound.ToString()].Play();
            }
        }
    }

    void Update()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) //If animation finished playing
        {
            if (!noSound)
            {
                // Disabled, not destroyed, so it can be re-enabled; OnEnable then restarts the
                // animation and sound.
                gameObject.SetActive(false);
                return;
            }

            Destroy(gameObject);
        }
    }
}
