/*
 * Two platform enums; only GAPlatform has None at zero, so iOS differs in value between them.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None,
        iOS,
        Android
    }

    public enum GAPlatformSignUp
    {
        iOS,
        Android
    }
}
