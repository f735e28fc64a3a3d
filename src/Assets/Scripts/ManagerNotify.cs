/*
 * Schedules a single delayed push notification for this device through the OneSignal SDK and
 * cancels the previous one through the OneSignal REST API. The first component instance
 * initializes the SDK and becomes a persistent singleton. It also restores the last notification
 * id from PlayerPrefs. BuildPostNotification always cancels that stored id before posting a new
 * notification, so at most one scheduled notification is tracked at a time.
 */
using OneSignalPush.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ManagerNotify : MonoBehaviour
{
    public static ManagerNotify instance;

    /// <summary>
    /// Used both as the app id at SDK init and in the cancel request's query string.
    /// </summary>
    private static string key = "YOUR_ONESIGNAL_APP_ID";

    /// <summary>
    /// Sent as the Basic Authorization value on cancel requests.
    /// </summary>
    private static string keyClear = "YOUR_ONESIGNAL_REST_API_KEY";

    /// <summary>
    /// Id of the most recently posted notification, kept in PlayerPrefs under PushKeyNew so it can
    /// still be cancelled after a restart.
    /// </summary>
    [NonSerialized]
    public static string PushIDNew;
    private static string PushKeyNew = "PushIDNew";

    private static string oneSignalDebugMessage;

    private static OneSignal.NotificationOpened notificationOpenedHandler;

    private static OneSignal.OnPostNotificationSuccess postSuccessHandler;

    private static OneSignal.OnPostNotificationFailure postFailureHandler;
    private void Start()
    {
        // Only the first instance initializes OneSignal and survives scene loads; any later
        // duplicate is destroyed at once.
        if (instance == null)
        {
            OneSignal.StartInit(key).Settings(new Dictionary<string, bool>
            {
                {
                    "kOSSettingsAutoPrompt",
                    true
                }
            }).HandleNotificationOpened(HandleNotificationOpened).InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None).EndInit();
            OneSignal.PromptLocation();
            instance = this;

            PushIDNew = PlayerPrefs.GetString(PushKeyNew, string.Empty);
            DontDestroyOnLoad(this.gameObject);
        }
        else
            DestroyImmediate(this.gameObject);
    }
    public void OnClick_PushTest(float sec)
    {
        BuildPostNotification(sec, "PushNotify.Energy");
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    /// <summary>
    /// Coroutines need a live MonoBehaviour, so this does nothing if no singleton exists yet.
    /// </summary>
    public static void CancelNotify(string notificationId)
    {

        if (instance != null)
        {
            instance.StartCoroutine(instance.GetClear(notificationId));
        }

    }
    private IEnumerator GetClear(string notificationId)
    {
        using (UnityWebRequest www = UnityWebRequest.Delete("https://onesignal.com/api/v1/notifications/" + notificationId + "?app_id=" + key))
        {
            // The DELETE request gets a raw upload handler so that a JSON content type can be
            // attached to it.
            www.uploadHandler = new UploadHandlerRaw(null);
            www.uploadHandler.contentType = "application/json; charset=utf-8";
            www.SetRequestHeader("Authorization", "Basic " + keyClear);
            yield return www.SendWebRequest();

            // A failed cancel is only logged; PushIDNew is left unchanged.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log("Notification " + notificationId + " was not cancelled: " + www.error);
            }
        }
    }
    /// <summary>
    /// A value of zero or less only cancels the stored notification; a positive value replaces it
    /// with a new one.
    /// </summary>
    public static void BuildPostNotification(double seconds, string LocalizatorTag)
    {
        if (seconds <= 0)
        {
            CancelNotify(PushIDNew);
        }
        else
        {

            CancelNotify(PushIDNew);

            OSPermissionSubscriptionState state = OneSignal.GetPermissionSubscriptionState();
            // The notification is addressed to this device's own subscription id.
            string UserID = state.subscriptionStatus.userId;

            Dictionary<string, object> NotificationDict = new Dictionary<string, object>();
            NotificationDict["contents"] = new Dictionary<string, string>
                {
                    {
                    "en",
                    Localizator.GetTextValueForLanguage(LocalizatorTag , Language.ENG)
                },
                    {
                    "ru",
                    Localizator.GetTextValueForLanguage(LocalizatorTag , Language.RUS)
                }
                };
            NotificationDict["include_player_ids"] = new List<string>
                {
                    UserID
                };
            // For example, seconds = 3600 gives a UTC time one hour from now, written in the "u"
            // sortable format.
            NotificationDict["send_after"] = DateTime.Now.ToUniversalTime().AddSeconds(seconds).ToString("u");
            NotificationDict["large_icon"] = "ic_onesignal_large_icon_default";
            NotificationDict["small_icon"] = "ic_stat_onesignal_default";
            // A shared collapse id lets a newer delivery replace an older one on the device.
            NotificationDict["collapse_id"] = "build";
            OneSignal.PostNotification(NotificationDict, new OneSignal.OnPostNotificationSuccess(
                delegate (Dictionary<string, object> responseSuccess)
                {
                    oneSignalDebugMessage = "Notification posted successful! Delayed by about 30 secounds to give you time to press the home button to see a notification vs an in-app alert.\n" + Json.Serialize(responseSuccess);
                    // Storing the returned id lets the next call cancel this notification.
                    PushIDNew = responseSuccess["id"].ToString();
                    PlayerPrefs.SetString(PushKeyNew, PushIDNew);
                }), new OneSignal.OnPostNotificationFailure(
                delegate (Dictionary<string, object> responseFailure)
                {
                    // On failure only the debug message changes, so the previous id stays stored.
                    oneSignalDebugMessage = "Notification failed to post:\n" + Json.Serialize(responseFailure);
                }));
        }
    }
}
