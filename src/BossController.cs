/*
 * Boss that descends at movementSpeed while a self-restarting coroutine picks a new sideways
 * factor each interval, with its position clamped inside boundary, whose lower edge is set from
 * yMin. Shots lower HP through ReciveDmg. At zero HP, Update adds points, shows the prepared
 * explosion, lowers the LevelManager boss count and destroys the boss. Touching the player deals
 * 999 damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossController : MonoBehaviour {
	
	public float movementSpeed;
	public int maxHP;
	int currentHP;
	public int points;

	public float yMin;
	public float xMax;

	public float movementDispersion;
	public Vector2 dispersionRange;
	public float changeDirectionInterval;

	public float explosionScale;
	GameObject explosionInstance;

	public Boundary boundary;

	Rigidbody2D rigidBody;
	float xDirection;

	int dmgOnContact = 999;

	void Start () {

		boundary.yMin = yMin;

		rigidBody = GetComponent<Rigidbody2D> ();

		if(Singleton<GameManager>.Instance.selectedDifficulty == Difficulty.Hard)
			DefineHard ();
		
		// Integer Range excludes 7, so this loads one of Explosion1 to Explosion6.
		explosionInstance = Instantiate (Resources.Load<GameObject> ("Prefabs/Explosions/Explosion" + Random.Range(1,7)));
		explosionInstance.transform.localScale = new Vector3 (explosionScale, explosionScale);

		currentHP = maxHP;

		if (movementDispersion > 0)
			StartCoroutine (ChangeDirection (changeDirectionInterval, dispersionRange));
	}

	void OnDisabled ()
	{
		StopAllCoroutines ();
	}

	void Update ()
	{
		if (currentHP <= 0) {
			Singleton<LevelManager>.Instance.Points += points;

			explosionInstance.transform.position = transform.position;
			explosionInstance.SetActive (true);

			Singleton<LevelManager>.Instance.bossCounter--;

			Destroy (gameObject);
		}

	}

	void FixedUpdate ()
	{
		// Vertical input is fixed at -1, so the boss keeps descending until the clamp holds it at
		// boundary.yMin.
		Vector2 inputVector = new Vector2 (xDirection, -1);
		rigidBody.velocity = inputVector * movementSpeed;	

		rigidBody.position = new Vector2
		(
			Mathf.Clamp (rigidBody.position.x, boundary.xMin, boundary.xMax), 
			Mathf.Clamp (rigidBody.position.y, boundary.yMin, 10)
		);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player") {
			other.GetComponent<SpaceshipController> ().ReciveDmg (dmgOnContact);
		}
	}

	void DefineHard ()
	{
		movementSpeed *= 1.5f;
		maxHP = (int)(maxHP * 1.5f);
		points *= 2;
	}

	IEnumerator ChangeDirection (float interval, Vector2 range)
	{
		// Within 0.2 of an edge the new factor points away from it; elsewhere the direction is
		// random, with magnitude between range.x and range.y.
		if (rigidBody.position.x >= boundary.xMax - 0.2f) {
			xDirection = Random.Range (-range.y, -range.x);

		} else if (rigidBody.position.x <= boundary.xMin + 0.2f) {
			xDirection = Random.Range (range.x, range.y);

		} else { 
			if (Random.Range (0, 2) == 0)
				xDirection = Random.Range (range.x, range.y);
			else
				xDirection = Random.Range (-range.y, -range.x);		
		}

		yield return new WaitForSeconds (interval);
		// Starts a fresh copy after each wait, so the direction keeps changing while the boss
		// exists.
		StartCoroutine (ChangeDirection (interval, range));
	}

	public void ReciveDmg (int dmg)
	{
		currentHP -= dmg;
	}
}
