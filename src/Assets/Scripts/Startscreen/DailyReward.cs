/*
 * Runs a daily reward countdown: claiming the reward grants 25 money and starts a fresh one-day
 * timer. The remaining seconds and the wall-clock time are saved to PlayerPrefs on pause and on
 * destroy. On the next start or on resume, the real time that passed is subtracted, so the
 * countdown continues while the app is away. The Timer coroutine ticks once per second and updates
 * both labels. When it reaches zero, it re-enables the button and sets the static CanGrabReward
 * flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    [SerializeField] private GameObject notGrabBtn;
    [SerializeField] private Text notGrabTxt;

    [Space(7)]
    [SerializeField] private Text timer;

    private int targetSeconds = 86400; //One day - 86400
    private int secondsForOpen;

    [SerializeField] private Image TargetImg;

    public static bool CanGrabReward;

    public static readonly string SecondsSaveKey = "SecondsSaveKey_ChooseScreen";
    public static readonly string DateTimeSaveKey = "DateTimeSaveKey_ChooseScreen";

    private char separateSign = ';';

    void Start()
    {
        StartCoroutine("Timer");
    }

    public void OnClick_GrabReward()
    {
        print("Generate and add reward");

        GetComponent<Button>().interactable = false;
        TargetImg.enabled = false;

        CanGrabReward = false;

        timer.enabled = true;

        PlayerPrefs.SetInt(SecondsSaveKey, targetSeconds);
        // Clearing the saved time makes GetSecondSinceLastSession return 0, so the new timer
        // starts at the full day instead of having the gap from the last session subtracted.
        PlayerPrefs.DeleteKey(DateTimeSaveKey);


        StartCoroutine("Timer");

        CharacterResources.AddMoney(25);

        notGrabBtn.SetActive(true);
    }

    #region Timer
    System.Collections.IEnumerator Timer()
    {
         // This defaults to 0 on the first run, so the loop is skipped and the reward is available
         // at once.
         secondsForOpen = PlayerPrefs.GetInt(SecondsSaveKey, 0);

        secondsForOpen -= GetSecondSinceLastSession(); //Update time because app can pause in background

        while (secondsForOpen > 0)
        {
            // The value is decremented before it is shown, so a timer of 86400 first shows
            // 23:59:59.
            secondsForOpen--;

            timer.text = SecondsToClockFormat(secondsForOpen);
            notGrabTxt.text = string.Format("{0}: {1}", Localizator.GetTextValue("Startscreen.DailyReward.Opened"), timer.text);

            yield return new WaitForSeconds(1f);
        }

        timer.enabled = false;
        this.GetComponent<Button>().interactable = true;
        TargetImg.enabled = true;
        CanGrabReward = true;

        notGrabBtn.SetActive(false);
    }

    string SecondsToClockFormat(float seconds)
    {
        float maximumValue = 1000000000;
        int minutesValue = 60;
        int hoursValue = 3600;

        // Example: 3725 seconds gives 1 hour, then 2 minutes, then 5 seconds, shown as 01:02:05.
        float hoursRemaining = Mathf.Clamp((int)(seconds / hoursValue), 0, maximumValue);
        seconds -= hoursRemaining * hoursValue;

        float minutesRemaining = Mathf.Clamp((int)(seconds / minutesValue), 0, maximumValue);
        seconds -= minutesRemaining * minutesValue;

        float secondsRemaining = seconds;

        string hNM = hoursRemaining < 10 ? "0" + hoursRemaining.ToString() : hoursRemaining.ToString();
        string mNM = minutesRemaining < 10 ? "0" + minutesRemaining.ToString() : minutesRemaining.ToString();
        string secNM = secondsRemaining < 10 ? "0" + secondsRemaining.ToString() : secondsRemaining.ToString();

        return hNM + ":" + mNM + ":" + secNM;
    }
    #endregion

    #region SaveData
    void SaveDataTime()
    {
        DateTime dateTimeNow = DateTime.Now;
        
        // The time is saved as year;month;day;hour;minute;second in local time, the format that
        // GetSecondSinceLastSession splits apart again.
        string dateTimeString = dateTimeNow.Year.ToString() + separateSign + dateTimeNow.Month.ToString() + separateSign + dateTimeNow.Day + separateSign + dateTimeNow.Hour + separateSign + dateTimeNow.Minute + separateSign + dateTimeNow.Second;

        PlayerPrefs.SetString(DateTimeSaveKey, dateTimeString);

        print("Save data time: " + dateTimeString);
    }

    private int GetSecondSinceLastSession()
    {
        string dateTimeString = PlayerPrefs.GetString(DateTimeSaveKey, "clear");

        if (dateTimeString.Equals("clear")) return 0;

        string[] _dateTimeString = dateTimeString.Split(separateSign); //Spliting string

        int year = System.Convert.ToInt32(_dateTimeString[0]);
        int month = System.Convert.ToInt32(_dateTimeString[1]);
        int day = System.Convert.ToInt32(_dateTimeString[2]);
        int hour = System.Convert.ToInt32(_dateTimeString[3]);
        int minute = System.Convert.ToInt32(_dateTimeString[4]);
        int second = System.Convert.ToInt32(_dateTimeString[5]);

        DateTime loadedDateTime = new DateTime(year, month, day, hour, minute, second); //Creating date time

        print("Loaded data time: " + loadedDateTime.ToString());
        print("Current data time: " + DateTime.Now.ToString());

        // Fractional seconds are truncated; a clock set backwards gives a negative result, which
        // adds time to the countdown.
        return (int)DateTime.Now.Subtract(loadedDateTime).TotalSeconds;
    }
    #endregion

    void OnDestroy()
    {
        // Progress is saved on teardown so that the next Timer start can resume from here.
        PlayerPrefs.SetInt(SecondsSaveKey, secondsForOpen);
        SaveDataTime();
    }

    void OnApplicationPause(bool pause)
    {
        // On resume, the running coroutine keeps counting from the adjusted value because it reads
        // the shared field on each tick.
        if (pause)
        {
            PlayerPrefs.SetInt(SecondsSaveKey, secondsForOpen);
            SaveDataTime();
        }
        else
        {
            //Update after background
            secondsForOpen -= GetSecondSinceLastSession();
        }
    }
}
