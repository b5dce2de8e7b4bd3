/// <summary>
/// Ten weapon sound names: nine combine three prefixes with Boss, Pawn or Tactical.
/// </summary>
public enum WeaponSound
{
    WeaponEAHBoss,
    WeaponEAHPawn,
    WeaponEAHTactical,
    WeaponPlayerBoss,
    WeaponPlayerPawn,
    WeaponPlayerTactical,
    WeaponSolyanBoss,
    WeaponSolyanPawn,
    WeaponSolyanTactical,
    Weapon1
}
