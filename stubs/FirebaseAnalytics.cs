// Stand-in for Firebase Analytics: each event is printed instead of sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";
        public const string EventUnlockAchievement = "unlock_achievement";
        public const string ParameterAchievementId = "achievement_id";

        public static void LogEvent(string name) => Console.WriteLine("analytics: " + name);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Console.WriteLine($"analytics: {name} {parameterName}={parameterValue}");
    }
}
