// Stand-in for the Firebase Analytics SDK: logs each event it is given.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("[Firebase] " + name + ": " + parameterName + " = " + parameterValue);
        }
    }
}
