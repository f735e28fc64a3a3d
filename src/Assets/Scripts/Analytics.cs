/*
 * Logs a Firebase Analytics event with one string parameter.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public static class Analytics
{
    public static void SendAnalytics(string arg1, string arg2, string arg3)
    {
        FirebaseAnalytics.LogEvent(arg1, arg2, arg3);
    }
}
