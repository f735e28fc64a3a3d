/*
 * Counts recharge seconds and grants energy as they pass, kept as a single object across scenes.
 * _ChargeTime climbs by one each real second toward the ChargeTime target. Every multiple of
 * ChargeCoeff adds one energy, and reaching the target zeroes both counters. On pause or quit the
 * counters and a timestamp go to PlayerPrefs; on resume DeltaAsume replays the missed seconds, and
 * EnergyPush schedules a notification for the seconds still left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Energy : MonoBehaviour
{
    public static Energy instance;
    
    public float ChargeTime;
    public float _ChargeTime;
    public float ChargeCoeff = 300;

    /// <summary>
    /// Only the first instance survives; later copies are destroyed at once so that just one timer
    /// runs.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            CharacterResources.LoadEnergyState();
            EnergyUI.CheckEnergyState();
            StartCoroutine(EnergyTimer());
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    IEnumerator EnergyTimer()
    {
        EnergyUI.SetToTextTimer(_ChargeTime, ChargeTime);
        while (true)
        {
            yield return new WaitForSecondsRealtime(1);
            _ChargeTime++;
            // With the default coefficient of 300, energy arrives at counts 300, 600 and so on.
            // When the target is 0, the count goes to 1 and then resets to 0, so nothing is
            // granted.
            if (_ChargeTime % ChargeCoeff == 0)
            {
                CharacterResources.AddEnergy(1);
                
            }
            if(_ChargeTime >= ChargeTime)
            {
                ChargeTime = 0;
                _ChargeTime = 0;
            }
            EnergyUI.SetToTextTimer(_ChargeTime, ChargeTime);
        }
    }
    public enum ParametrsForSave
    {
        Energy,
    }
    public static void DecEnergy()
    {

    }
    /// <summary>
    /// Extends the target by one charge step, for example from 600 to 900, so one more energy is
    /// due. It does nothing in endless mode.
    /// </summary>
    public static void AddRemainTime()
    {
        if (instance != null)
        {
            if (!CharacterResources.EndlessMode)
            {
                instance.ChargeTime += instance.ChargeCoeff;
                EnergyPush();
            }
        }
    }
    public static void DecRemainTime(float seconds)
    {
        if (instance != null)
        {
            // If fewer seconds are asked for than remain, the count just jumps ahead; otherwise
            // the timer is cleared.
            if (seconds < instance.ChargeTime - instance._ChargeTime)
            {
                instance._ChargeTime += seconds;
            }
            else
            {
                instance.ChargeTime = 0;
                instance._ChargeTime = 0;
            }
            EnergyPush();
        }
    }
    private void OnApplicationQuit()
    {
        SaveOutDate();
        PlayerPrefs.SetFloat("EnergyAndResource._ChargeTime", _ChargeTime);
        PlayerPrefs.SetFloat("EnergyAndResource.ChargeTime", ChargeTime);
        CharacterResources.SaveAllState();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            OnApplicationQuit();
        }
        else
        {
            // Resuming replays the time spent paused, then saves the result.
            DeltaAsume(ChargeCoeff);
            CharacterResources.SaveAllState();
        }
    }
    public static void SaveOutDate()
    {
        var timeAsString = NISTTime.GetNISTDate().ToString(CultureInfo.InvariantCulture); //Save date
        PlayerPrefs.SetString("ParametrsForSave." + ParametrsForSave.Energy, timeAsString);
        CharacterResources.SaveAllState();
    }
    public static void ResetTimer()
    {
        if (instance!=null)
        {
            instance.ChargeTime = 0;
            instance._ChargeTime = 0;
            EnergyPush();
        }
    }
    public void DeltaAsume(double coeff = 1)
    {
        string outDateValue = PlayerPrefs.GetString("ParametrsForSave." + ParametrsForSave.Energy, string.Empty);
        if (!outDateValue.Equals(string.Empty))
        {
            DateTime savedTime;
            if (!DateTime.TryParse(outDateValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out savedTime)) //Load date
                savedTime = NISTTime.GetNISTDate();

 

            _ChargeTime = PlayerPrefs.GetFloat("EnergyAndResource._ChargeTime", 0);
            ChargeTime = PlayerPrefs.GetFloat("EnergyAndResource.ChargeTime", 0);
           
            var deltaSeconds = (NISTTime.GetNISTDate() - savedTime).TotalSeconds;

            // Runs one tick per missed second. With a count of 0, a target of 600 and 900 s away,
            // energy is added at 300, 600 and 900, and then both counters reset.
            for(int I = 0; I < deltaSeconds; I++)
            {
                _ChargeTime++;
                if (_ChargeTime % ChargeCoeff == 0)
                {
                    CharacterResources.AddEnergy(1);
                }
            }
            if (_ChargeTime >= ChargeTime)
            {
                ChargeTime = 0;
                _ChargeTime = 0;
            }
        }
    }
    public static void EnergyPush()
    {
        if (instance != null)
        {
            ManagerNotify.BuildPostNotification(Mathf.Abs(instance.ChargeTime - instance._ChargeTime), "PushNotify.Energy");
        }
    }
}
