/*
 * Supplies the current time used for saved timestamps. Without SecureTime it is the device clock.
 * With SecureTime on Android it is the time since boot counted from the Unix epoch, so 60000 ms
 * since boot gives one minute past the epoch.
 */
using System;
using UnityEngine;

public class NISTTime : MonoBehaviour
{
    static NISTTime instance = null;
    public static bool SecureTime = false;
    private static bool _Initialize;

    public static long GetElapsedTimeAndroid()
    {
        // Off Android there is no system clock to query, so 0 is returned.
        if(Application.platform != RuntimePlatform.Android)
        {
            return 0;
        }

        AndroidJavaClass SystemClock = new AndroidJavaClass("android.os.SystemClock");
        return SystemClock.CallStatic<long>("elapsedRealtime");
    }
    public static DateTime GetNISTDate()
    {
        if (SecureTime)
        {
            long elapsed = GetElapsedTimeAndroid();


            DateTime results;
            if (Application.platform != RuntimePlatform.Android)
            {

                results = DateTime.Now;
            }
            else
            {
                results = new DateTime(1970, 1, 1).AddMilliseconds(elapsed);
            }
            return results;
        }
        else
        {
            return DateTime.Now;
        }
    }
}
