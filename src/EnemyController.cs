/*
 * Runs one pooled enemy: PreLoad caches its Rigidbody2D, applies hard-difficulty scaling and
 * creates the enemy's own explosion object, and each enable refills HP and places it just above
 * the screen at a random x. It moves steadily downward with optional sideways drift. When HP
 * reaches 0, through ReciveDmg or by touching the player, Update adds its points, shows the
 * explosion and returns it to EnemyPool's queue for its type; leaving the boundary returns it with
 * no points.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour
{
    public EnemyType enemyType;
    public float movementSpeed;
    public int maxHP;
    private int currentHP;

    public int points;
    public int dmgOnContact;

    public float movementDispersion;
    public float changeDirectionInterval;

    public float explosionScale;
    public GameObject explosionInstance;

    private Rigidbody2D rigidBody;
    private float xDirection;

    void Start()
    {
        
    }

    public void PreLoad()
    {
        rigidBody = GetComponent<Rigidbody2D>();

        if (Singleton<GameManager>.Instance.selectedDifficulty == Difficulty.Hard)
        {
            DefineHard();
        }

        // Random.Range with int bounds excludes 7, so one of six explosion prefabs, 1 to 6, is
        // used.
        explosionInstance = Instantiate(Resources.Load<GameObject>("Prefabs/Explosions/Explosion" + Random.Range(1, 7)));
        explosionInstance.transform.localScale = new Vector3(explosionScale, explosionScale);
    }

    void OnEnable()
    {
        currentHP = maxHP;

        if (movementDispersion > 0.0f)
        {
            StartCoroutine(ChangeDirection(changeDirectionInterval, movementDispersion));
        }

        transform.position = new Vector3(Random.Range(-Singleton<LevelManager>.Instance.screenSize.x, Singleton<LevelManager>.Instance.screenSize.x), Singleton<LevelManager>.Instance.screenSize.y + 2);
    }

    void OnDisabled()
    {
        StopAllCoroutines();
    }

    void Update()
    {
        if (currentHP <= 0)
        {
            Singleton<LevelManager>.Instance.Points += points;

            explosionInstance.transform.position = transform.position;
            explosionInstance.SetActive(true);

            RemoveObject();
        }
    }

    void FixedUpdate()
    {
        // The vertical part is always movementSpeed downward; xDirection only adds drift, and x is
        // clamped to the level boundary.
        Vector2 movement = new Vector2(xDirection, -1.0f);
        rigidBody.velocity = movement * movementSpeed;

        rigidBody.position = new Vector2(Mathf.Clamp(rigidBody.position.x, Singleton<LevelManager>.Instance.boundary.xMin, Singleton<LevelManager>.Instance.boundary.xMax), rigidBody.position.y);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Zeroing HP leaves the score and explosion to the next Update.
            currentHP = 0;

            other.GetComponent<SpaceshipController>().ReciveDmg(dmgOnContact);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Boundary")
        {
            RemoveObject();
        }
    }

    /// <summary>
    /// Scales the inspector values: maxHP 30 becomes 37 (37.5 truncated), and points and contact
    /// damage double.
    /// </summary>
    void DefineHard()
    {
        movementSpeed = movementSpeed * 1.35f;
        maxHP = (int)(maxHP * 1.25f);
        points = points * 2;
        dmgOnContact = dmgOnContact * 2;
    }

    void RemoveObject()
    {
        gameObject.SetActive(false);
        transform.position = new Vector3(0, 10);

        Singleton<EnemyPool>.Instance.activeEnemies--;
        Singleton<EnemyPool>.Instance.enemiesQueue[enemyType].Enqueue(this.gameObject);
    }

    IEnumerator ChangeDirection(float interval, float range)
    {
        // Within 0.2 of an edge the new drift points back inward; the coroutine starts itself
        // again every interval.
        if (rigidBody.position.x >= Singleton<LevelManager>.Instance.boundary.xMax - 0.2f)
        {
            xDirection = Random.Range(-range, 0.0f);
        }
        else if (rigidBody.position.x <= Singleton<LevelManager>.Instance.boundary.xMin + 0.2f)
        {
            xDirection = Random.Range(0.0f, range);
        }
        else
        {
            xDirection = Random.Range(-range, range);
        }

        yield return new WaitForSeconds(interval);

        StartCoroutine(ChangeDirection(interval, range));
    }

    public void ReciveDmg(int dmg)
    {
        currentHP = currentHP - dmg;
    }
}
