/// <summary>
/// Six player ship kinds; Spaceship and SpaceshipDescription each switch over all of them.
/// </summary>
public enum SpaceshipType
{
    Skyhawk,
    Viper,
    Eagle,
    Raptor,
    Phoenix,
    Battleship
}
