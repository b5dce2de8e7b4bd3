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
    // The campaign ends in the epilogue scene, which has no build index of its own.
    CampaignCompleted = Epilogue
}
