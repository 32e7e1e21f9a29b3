// Stand-in for Firebase Analytics (an analytics service): not the SDK; each event is written to the log.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Engine.Print("analytics: " + name); }
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Engine.Print("analytics: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
