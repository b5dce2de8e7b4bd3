/*
 * Controls the player ship. While a touch is held and movement is unlocked, FixedUpdate moves the
 * body toward the first touch and sets fireFlag; otherwise it stops the ship. The hp property
 * clamps health and mirrors it into LevelManager's slider and text. Update calls Death when hp
 * reaches 0, which ends the game, moves the explosion instance to the ship and destroys the ship.
 */
using UnityEngine;

public class SpaceshipController : MonoBehaviour
{
    public float movementSpeed;
    private Rigidbody2D rigidBody;
    private int _hp;
    public int MaxHP;
    public bool fireFlag;
    public GameObject explosion;
    public float explosionPositionY;

    private int hp
    {
        get
        {
            return _hp;
        }
        set
        {
            // Clamping keeps overkill from going negative: 30 damage at 10 hp stores 0, and the
            // text reads 0/MaxHP.
            _hp = Mathf.Clamp(value, 0, MaxHP);
            Singleton<LevelManager>.Instance.hpSlider.value = _hp;
            Singleton<LevelManager>.Instance.hpText.text = string.Format("{0}/{1}", _hp, MaxHP);
        }
    }

    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        hp = MaxHP;
        // The setter already wrote the slider value, but a Slider clamps value to its previous
        // maxValue, so value is written again after maxValue is raised.
        Singleton<LevelManager>.Instance.hpSlider.maxValue = _hp;
        Singleton<LevelManager>.Instance.hpSlider.value = _hp;

        // The field now points at a scene copy instead of the prefab. Death moves and activates
        // that copy, which is a separate object and survives the ship's Destroy.
        explosion = Instantiate(explosion);
    }

    void Update()
    {
        if (hp <= 0)
        {
            Death();
        }
    }

    void Death()
    {
        Singleton<LevelManager>.Instance.GameOver();

        explosion.transform.position = new Vector3(transform.position.x, transform.position.y + explosionPositionY);
        explosion.SetActive(true);

        Destroy(gameObject);
    }

    public void ReciveDmg(int dmg)
    {
        hp -= dmg;
        if (GameManager.Instance.Vibrations)
            Handheld.Vibrate();
    }

    void FixedUpdate()
    {
        if (Input.touchCount > 0 && !Singleton<LevelManager>.Instance.lockMovement)
        {
            fireFlag = true;
            // MoveTowards caps each step at movementSpeed * fixedDeltaTime, e.g. speed 5 at 0.02 s
            // moves at most 0.1 units; the touch point's z is dropped when it is converted to
            // Vector2.
            rigidBody.MovePosition(Vector2.MoveTowards(rigidBody.position, Camera.main.ScreenToWorldPoint(Input.touches[0].position), movementSpeed * Time.fixedDeltaTime));
        }
        else
        {
            rigidBody.velocity = Vector2.zero;
            fireFlag = false;
        }

        // Only y is clamped to the level boundary; x is left as moved.
        rigidBody.position = new Vector2(rigidBody.position.x, Mathf.Clamp(rigidBody.position.y, Singleton<LevelManager>.Instance.boundary.yMin, Singleton<LevelManager>.Instance.boundary.yMax));
    }

    void HandleMovementWIN()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        Vector3 vec = new Vector3(horizontal, vertical);
        transform.localPosition += vec * movementSpeed * Time.deltaTime;
        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, Singleton<LevelManager>.Instance.boundary.xMin, Singleton<LevelManager>.Instance.boundary.xMax),
            Mathf.Clamp(transform.position.y, Singleton<LevelManager>.Instance.boundary.yMin, Singleton<LevelManager>.Instance.boundary.yMax));
    }

    void HandleMovementANDROID()
    {
        transform.position = Vector2.MoveTowards(transform.position, Camera.main.ScreenToWorldPoint(Input.touches[0].position), movementSpeed * Time.deltaTime);
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y,
            Singleton<LevelManager>.Instance.boundary.yMin,
            Singleton<LevelManager>.Instance.boundary.yMax));
    }
}
