// Stand-in for the GameAnalytics SDK: prints each event instead of sending it.
using System;

namespace GameAnalyticsSDK
{
    public static class GA_Progression
    {
        public enum GAProgressionStatus { GAProgressionStatusStart, GAProgressionStatusComplete, GAProgressionStatusFail }
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01)
        {
            Console.WriteLine("GameAnalytics progression " + progressionStatus + " " + progression01);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            Console.WriteLine("GameAnalytics progression " + progressionStatus + " " + progression01 + " " + progression02 + " " + progression03);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Console.WriteLine("GameAnalytics progression " + progressionStatus + " " + progression01 + " " + progression02 + " " + progression03 + " " + score);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("GameAnalytics design " + eventName + " " + eventValue);
        }
    }
}
