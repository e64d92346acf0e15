// Stand-in for Firebase Analytics (Firebase.Analytics): events are printed.
using System;

namespace Firebase.Analytics
{
    /// <summary>
    /// Prints the events that the game logs.
    /// </summary>
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Console.WriteLine("[analytics] " + name);
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Console.WriteLine("[analytics] collection enabled: " + enabled);
        }
    }
}
