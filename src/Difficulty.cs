/// <summary>
/// Two difficulty settings: Normal is zero and Hard is one.
/// </summary>
public enum Difficulty
{
    Normal,
    Hard
}
