/// <summary>
/// Eight location names valued zero to seven, starting with Command.
/// </summary>
public enum Locations
{
    Command,
    Brief,
    Debrief,
    Auditorium,
    Cell,
    Dining,
    Bay,
    Lounge
}
