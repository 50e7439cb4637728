// Stand-in for the analytics service: logs each event that it is told.
using UnityEngine;

namespace AMAnalytics
{
    public static class EventManager
    {
        public static void StartLevel(string level, string mode) => Debug.Log("analytics: start " + level + " " + mode);
        public static void LevelWin(string level, string mode) => Debug.Log("analytics: win " + level + " " + mode);
        public static void LevelLose(string level, string mode) => Debug.Log("analytics: lose " + level + " " + mode);
    }
}
