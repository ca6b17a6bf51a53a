// Stand-in for Firebase Analytics (Firebase.Analytics): each logged event is printed instead of sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            EngineHost.Print("analytics: " + name);
        }
    }
}
