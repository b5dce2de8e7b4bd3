/// <summary>
/// Holds the fixed stats of one enemy type: the constructor looks the type up in a hard-coded table
/// of hit points, firing rate, movement speed, cannon count, score points and contact damage,
/// stores them in private fields, and read-only properties expose them. The name is the enum
/// member's text, for example EnemyType.Dagger gives 'Dagger'. Nothing changes the values after
/// construction.
/// </summary>
public class Enemy 
{
    private string _name;
    private int _hitPoints;
    private int _firingRate;
    private int _movementSpeed;
    private int _numberOfCannons;
    private int _points;
    private int _dmgOnContact;

	public Enemy (EnemyType enemyName)
	{
        _name = enemyName.ToString();

        // Each listed case sets all six stats; every one deals 20 contact damage, so types differ
        // only in the other five.
        switch (enemyName)
        {
            // Chakram and Cyclone share hit points, firing rate, points and damage, and differ in
            // speed (10 against 40) and cannons (2 against 3).
            case EnemyType.Chakram:
                _hitPoints = 20;
                _firingRate = 20;
                _movementSpeed = 10;
                _numberOfCannons = 2;
                _points = 60;
                _dmgOnContact = 20;
                break;

            case EnemyType.Cyclone:
                _hitPoints = 20;
                _firingRate = 20;
                _movementSpeed = 40;
                _numberOfCannons = 3;
                _points = 60;
                _dmgOnContact = 20;
                break;

            case EnemyType.Dagger:
                _hitPoints = 10;
                _firingRate = 20;
                _movementSpeed = 10;
                _numberOfCannons = 1;
                _points = 50;
                _dmgOnContact = 20;
                break;

            case EnemyType.Deluge:
                _hitPoints = 20;
                _firingRate = 10;
                _movementSpeed = 10;
                _numberOfCannons = 1;
                _points = 50;
                _dmgOnContact = 20;
                break;

            case EnemyType.Firestorm:
                _hitPoints = 40;
                _firingRate = 40;
                _movementSpeed = 30;
                _numberOfCannons = 5;
                _points = 100;
                _dmgOnContact = 20;
                break;

            case EnemyType.Hurricane:
                _hitPoints = 20;
                _firingRate = 10;
                _movementSpeed = 20;
                _numberOfCannons = 2;
                _points = 60;
                _dmgOnContact = 20;
                break;

            case EnemyType.Katana:
                _hitPoints = 30;
                _firingRate = 40;
                _movementSpeed = 10;
                _numberOfCannons = 3;
                _points = 80;
                _dmgOnContact = 20;
                break;

            // Large and small asteroids and space junk have no cannons and a firing rate of 0, and
            // their points equal their hit points (20, 10 and 30).
            case EnemyType.LargeAsteroid:
                _hitPoints = 20;
                _firingRate = 0;
                _movementSpeed = 10;
                _numberOfCannons = 0;
                _points = 20;
                _dmgOnContact = 20;
                break;

            // Maelstrom has the most cannons (6) and shares the top score of 150 with Trebuchet,
            // which has the highest hit points (80) and firing rate (60).
            case EnemyType.Maelstrom:
                _hitPoints = 70;
                _firingRate = 50;
                _movementSpeed = 20;
                _numberOfCannons = 6;
                _points = 150;
                _dmgOnContact = 20;
                break;

            case EnemyType.Rapier:
                _hitPoints = 20;
                _firingRate = 20;
                _movementSpeed = 10;
                _numberOfCannons = 2;
                _points = 70;
                _dmgOnContact = 20;
                break;

            case EnemyType.SmallAsteroid:
                _hitPoints = 10;
                _firingRate = 0;
                _movementSpeed = 10;
                _numberOfCannons = 0;
                _points = 10;
                _dmgOnContact = 20;
                break;

            case EnemyType.SpaceJunk:
                _hitPoints = 30;
                _firingRate = 0;
                _movementSpeed = 10;
                _numberOfCannons = 0;
                _points = 30;
                _dmgOnContact = 20;
                break;

            case EnemyType.Stilleto:
                _hitPoints = 50;
                _firingRate = 40;
                _movementSpeed = 20;
                _numberOfCannons = 4;
                _points = 100;
                _dmgOnContact = 20;
                break;

            case EnemyType.Trebuchet:
                _hitPoints = 80;
                _firingRate = 60;
                _movementSpeed = 20;
                _numberOfCannons = 5;
                _points = 150;
                _dmgOnContact = 20;
                break;

            case EnemyType.Typhoon:
                _hitPoints = 30;
                _firingRate = 10;
                _movementSpeed = 10;
                _numberOfCannons = 2;
                _points = 70;
                _dmgOnContact = 20;
                break;

            // A type with no case keeps every stat at 0 and only gets its name, so it has no hit
            // points and scores nothing.
            default:
                break;
        }
	}

    public string Name
    {
        get
        {
            return _name;
        }
    }

    public int HitPoints
    {
        get
        {
            return _hitPoints;
        }
    }

    public int FiringRate
    {
        get
        {
            return _firingRate;
        }
    }

    public int MovementSpeed
    {
        get
        {
            return _movementSpeed;
        }
    }

    public int NumberOfCannons
    {
        get
        {
            return _numberOfCannons;
        }
    }

    public int Points
    {
        get
        {
            return _points;
        }
    }

    public int DmgOnContact
    {
        get
        {
            return _dmgOnContact;
        }
    }
}
