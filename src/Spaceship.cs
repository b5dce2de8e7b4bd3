/*
 * Gives a spaceship type its fixed stats, all set in the constructor and exposed read-only. The
 * name is the enum member's name, hit points range from 30 to 80, and movement speed is 3 or 4. A
 * value outside SpaceshipType, such as a cast integer, reaches the default case and throws
 * MissingReferenceException.
 */
using UnityEngine;

public class Spaceship
{
    private string _name;
    private float _hitPoints;
    private int _movementSpeed;

    public Spaceship(SpaceshipType spaceshipName)
    {
        _name = spaceshipName.ToString();

        switch (spaceshipName)
        {
            case SpaceshipType.Battleship:
                // Example: Battleship gets 80 hit points and speed 3; only Eagle, Skyhawk and
                // Viper get speed 4.
                _hitPoints = 80;
                _movementSpeed = 3;
                break;
            case SpaceshipType.Eagle:
                _hitPoints = 50;
                _movementSpeed = 4;
                break;
            case SpaceshipType.Phoenix:
                _hitPoints = 70;
                _movementSpeed = 3;
                break;
            case SpaceshipType.Raptor:
                _hitPoints = 60;
                _movementSpeed = 3;
                break;
            case SpaceshipType.Skyhawk:
                _hitPoints = 30;
                _movementSpeed = 4;
                break;
            case SpaceshipType.Viper:
                _hitPoints = 40;
                _movementSpeed = 4;
                break;
            default:
                throw new MissingReferenceException("Chosen spaceship is undefined!");
        }
    }

    public string Name { get { return _name; } }
    public float HitPoints { get { return _hitPoints; } }
    public int MovementSpeed { get { return _movementSpeed; } }
}
