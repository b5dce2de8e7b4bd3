/// <summary>
/// Nine music track names in alphabetical order, valued zero to eight.
/// </summary>
public enum LevelMusicName
{
    AngryMod,
    BrightAge,
    CyberOps,
    DasElectron,
    Digitalus,
    LaserGun,
    MadDash,
    Sinistream,
    XToFly
}
