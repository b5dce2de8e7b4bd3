/// <summary>
/// Three click sounds, looked up in SoundManager.clicks by their names.
/// </summary>
public enum ClickSound
{
    ClickTick,
    ClickBack,
    ClickForward
}
