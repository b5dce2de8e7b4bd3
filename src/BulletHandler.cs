/*
 * Projectile that flies along its own up axis at speed. On entering an Enemy, Boss, Asteroid or
 * Player trigger, it spawns an explosion, passes dmg to that target's ReciveDmg and destroys
 * itself. Leaving the Boundary also destroys it.
 */
using UnityEngine;

public class BulletHandler : MonoBehaviour {

	public float speed;
	public int dmg;
	public GameObject explosion;

	Rigidbody2D rigidBody;
	Collider2D collider;

	void Start ()
	{
		rigidBody = GetComponent<Rigidbody2D> ();
		collider = GetComponent<Collider2D> ();
	}

	void FixedUpdate ()
	{
		// Rotating up by the bullet's rotation makes velocity follow its facing, so a bullet
		// turned 180 degrees flies downward.
		rigidBody.velocity = transform.rotation * Vector3.up * speed;
	}

	void OnTriggerEnter2D (Collider2D collider) 
	{		
		if (collider.tag == "Enemy") {
			Instantiate (explosion, transform.position + new Vector3 (0, 0.1f + this.collider.offset.y), transform.rotation);
			collider.GetComponent<EnemyController> ().ReciveDmg (dmg);
			Destroy (gameObject);
		}

		if (collider.tag == "Boss") {
			Instantiate (explosion, transform.position + new Vector3 (0, 0.1f + this.collider.offset.y), transform.rotation);
			collider.GetComponent<BossController> ().ReciveDmg (dmg);	
			Destroy (gameObject);
		}

		if (collider.tag == "Asteroid") {
			Instantiate (explosion, transform.position + new Vector3 (0, 0.1f + this.collider.offset.y), transform.rotation);
			collider.GetComponent<AsteroidController> ().ReciveDmg (dmg);
			Destroy (gameObject);
		}

		if (collider.tag == "Player") {
			// Here the offset is subtracted, placing the explosion below the bullet instead of
			// above it as for the other targets.
			Instantiate (explosion, transform.position - new Vector3 (0, 0.1f + this.collider.offset.y), transform.rotation);
			collider.GetComponent<SpaceshipController> ().ReciveDmg (dmg);
			Destroy (gameObject);
		}

	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Boundary") 
			Destroy (gameObject);
	}

}
