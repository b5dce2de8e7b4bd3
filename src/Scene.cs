/// <summary>
/// Order must match the build scene indices, since values are cast to int for LoadLevel.
/// </summary>
public enum Scene
{
    SplashScreen,
    MainMenu,
    ProgressScreen,
    Dialogue,
    Level,
    Loading,
    Prologue,
    Epilogue,
    // The end of the campaign has no scene of its own: it is the epilogue.
    CampaignCompleted = Epilogue
}
