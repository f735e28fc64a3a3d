// Stand-in for the OneSignal push SDK, local: PostNotification keeps the notification, logs it with
// its delay and answers success with a new id. MiniJSON's Serialize hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public class OSSubscriptionState
{
    /// <summary>
    /// A fixed id, where the real SDK reports this device's player id.
    /// </summary>
    public string userId = "local-user";
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public class UnityBuilder
    {
        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            return this;
        }

        /// <summary>
        /// The handler is dropped, so it is never called, unlike the real SDK, which calls it when
        /// a notification is opened.
        /// </summary>
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption option)
        {
            return this;
        }

        public void EndInit()
        {
        }
    }

    public static readonly List<Dictionary<string, object>> Posted = new List<Dictionary<string, object>>();

    public static UnityBuilder StartInit(string appId)
    {
        return new UnityBuilder();
    }

    public static void PromptLocation()
    {
    }

    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return new OSPermissionSubscriptionState();
    }

    /// <summary>
    /// Never calls onFailure and sends nothing, unlike the real SDK, which posts through the
    /// OneSignal service.
    /// </summary>
    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess onSuccess, OnPostNotificationFailure onFailure)
    {
        Posted.Add(data);
        string text = data.TryGetValue("contents", out object contents) && contents is Dictionary<string, string> c && c.TryGetValue("en", out string en) ? en : "";
        string delay = "";
        if (data.TryGetValue("send_after", out object after) && DateTime.TryParse(after.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime when))
            delay = " in " + Math.Round((when - DateTime.UtcNow).TotalSeconds) + " s";
        string id = Guid.NewGuid().ToString();
        Debug.Log("[OneSignal] notification \"" + text + "\"" + delay + ", id " + id);
        onSuccess?.Invoke(new Dictionary<string, object> { { "id", id } });
    }
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj);
        }
    }
}
