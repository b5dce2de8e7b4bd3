/*
 * Pooled falling enemy: PreLoad must run once before first use, caching the rigidbody and screen
 * size and making the explosion instance. Each OnEnable then resets HP, picks a speed and a random
 * route from above or a side to a point below or beside the screen. FixedUpdate moves it toward
 * that point, and Update turns zero HP into points, an explosion and a return to the EnemyPool
 * queue, which also happens when it leaves the Boundary.
 */
using UnityEngine;

public class AsteroidController : MonoBehaviour {

	public EnemyType enemyType;
	public Vector2 movementSpeedRange;
	public int maxHP;
	int currentHP;
	public int points;
	public int dmgOnContact;
	public GameObject explosionPrefab;
	public Animator animator;

	float movementSpeed;
	float xDirection;
	Vector2 screenSize;

	Vector3 spawnPoint;
	Vector3 targetPoint;

	Rigidbody2D rigidBody;

	public void PreLoad()
	{
		rigidBody = GetComponent<Rigidbody2D> ();

		screenSize = Singleton<LevelManager>.Instance.screenSize;

		if(Singleton<GameManager>.Instance.selectedDifficulty == Difficulty.Hard)
			DefineHard ();

		// Replaces the prefab reference with one instance that every death reuses by moving and
		// enabling it.
		explosionPrefab = Instantiate(explosionPrefab);
	}

	void OnEnable () {

		currentHP = maxHP;
		animator.SetFloat("Index", Random.value);


		// Hard scales the rolled speed on each enable, e.g. a roll of 2 becomes 2.7, while
		// DefineHard scales the other stats once.
		movementSpeed = Random.Range (movementSpeedRange.x, movementSpeedRange.y);
		if (Singleton<GameManager>.Instance.selectedDifficulty == Difficulty.Hard)
			movementSpeed *= 1.35f;

		SetAsteroidRoute ();

		transform.position = spawnPoint;

	}

	void SetAsteroidRoute ()
	{
		// Odds: 0-29 top-left (30%), 30-59 top-right (30%), 60-79 left edge (20%), 80-99 right
		// edge (20%). Each then aims at the bottom edge or the far side with even odds, one unit
		// past the screen.
		int random=Random.Range(0,100);

		if (random < 30) {
			spawnPoint = new Vector3 (Random.Range (-screenSize.x, 0), screenSize.y + 1);

			if (Random.Range (0, 2) == 0) {
				targetPoint = new Vector3 (Random.Range (-screenSize.x, screenSize.x), -screenSize.y - 1);
			} else {
				targetPoint = new Vector3 (screenSize.x + 1, Random.Range (-screenSize.y - 1, -1));
			}
		} else if (random < 60) {
			spawnPoint = new Vector3 (Random.Range(0,screenSize.x), screenSize.y + 1);

			if (Random.Range (0, 2) == 0) {
				targetPoint = new Vector3 (Random.Range (-screenSize.x, screenSize.x), -screenSize.y - 1);
			} else {
				targetPoint = new Vector3 (-screenSize.x - 1, Random.Range (-screenSize.y - 1f, -1));
			}
		} else if (random < 80) {
			// Side spawns start at y 3 or higher, so they enter through the upper part of the
			// screen.
			spawnPoint = new Vector3 (-screenSize.x - 1, Random.Range(3,screenSize.y + 1f));

			if (Random.Range (0, 2) == 0) {
				targetPoint = new Vector3 (Random.Range (0, screenSize.x), -screenSize.y - 1);
			} else {
				targetPoint = new Vector3 (screenSize.x + 1, Random.Range (-screenSize.y - 1, -1));
			}
		} else if (random < 100) {
			spawnPoint = new Vector3 (screenSize.x + 1, Random.Range(3,screenSize.y + 1f));

			if (Random.Range (0, 2) == 0) {
				targetPoint = new Vector3 (Random.Range (-screenSize.x, 0), -screenSize.y - 1);
			} else {
				targetPoint = new Vector3 (-screenSize.x - 1, Random.Range (-screenSize.y - 1, -1));
			}
		}
	}
		

	void FixedUpdate ()
	{
		// MoveTowards stops at targetPoint without overshoot; the asteroid only returns to the
		// pool by dying or leaving the Boundary.
		rigidBody.position = Vector2.MoveTowards (rigidBody.position, targetPoint, movementSpeed * Time.fixedDeltaTime);	
	}
		

	void Update ()
	{
		if (currentHP <= 0) {
			Singleton<LevelManager>.Instance.Points += points;

			explosionPrefab.transform.position = transform.position;
			explosionPrefab.SetActive (true);

			RemoveObject ();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player") {
			// Zeroing HP lets the next Update award points and explode it, as for a shot-down
			// asteroid.
			currentHP = 0;
			other.GetComponent<SpaceshipController> ().ReciveDmg (dmgOnContact);
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Boundary") {
			RemoveObject ();
		}
	}

	void DefineHard ()
	{
		// The cast truncates: 10 HP becomes 12, not 12.5.
		maxHP = (int)(maxHP * 1.25f); 
		points *= 2;
		dmgOnContact *= 2;
	}

	public void ReciveDmg (int dmg)
	{
		currentHP -= dmg;
	}

	void RemoveObject()
	{
		gameObject.SetActive (false);
		transform.position = new Vector3 (0, 10);
		Singleton<EnemyPool>.Instance.activeEnemies--;
		// Queued under its enemyType key so the pool can enable it again.
		Singleton<EnemyPool>.Instance.enemiesQueue[enemyType].Enqueue (gameObject);
	}

}
