/// <summary>
/// Names the seven bosses, valued zero to six in declaration order.
/// </summary>
public enum BossType
{
    Hades,
    Pluto,
    Nova,
    Titan,
    Venom,
    Ragnarok,
    Ultima
}
