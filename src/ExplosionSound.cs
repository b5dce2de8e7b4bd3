/// <summary>
/// Thirteen explosion sound names: nine numbered zero to eight, then four named ones.
/// </summary>
public enum ExplosionSound
{
    Explosion0,
    Explosion1,
    Explosion2,
    Explosion3,
    Explosion4,
    Explosion5,
    Explosion6,
    Explosion7,
    Explosion8,

    ExplosionJunk,
    ExplosionLargeAsteroid,
    ExplosionSmallAsteroid,
    ExplosionPlayer
}
