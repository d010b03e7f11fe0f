// A stand-in for the GameAnalytics SDK: each design event is printed and kept in Events, not sent.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            UnityEngine.MonoBehaviour.print("GameAnalytics: " + eventName);
            Events.Add(eventName);
        }
    }
}
