/// <summary>
/// Enemy kinds with explicit values one to fifteen, so no member equals zero.
/// </summary>
public enum EnemyType
{
    SmallAsteroid = 1,
    LargeAsteroid = 2,
    SpaceJunk = 3,

    Deluge = 4,
    Hurricane = 5,
    Typhoon = 6,
    Cyclone = 7,
    Firestorm = 8,
    Maelstrom = 9,

    Dagger = 10,
    Chakram = 11,
    Rapier = 12,
    Katana = 13,
    Stilleto = 14,
    Trebuchet = 15
}
