/*
 * Runs a per-level countdown shown as MM:SS. Start looks up the current level's entry in
 * TimerInfo, shows or hides the panel, then calls Launch, which starts the TimerStart coroutine
 * once. The coroutine ticks every second until the Win or Lose window is open, and opens Lose
 * itself when time reaches zero. The static TimerPause, TimerRelaunch and Launch all act on the
 * single instance, which Start sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelTimer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the static methods do nothing if they are called before it has run.
    /// </summary>
    public static LevelTimer instance;

    [Header("Timer UI")]
    [SerializeField] private Text TimerText;
    [SerializeField] private Animator TimerAnimator;
    [SerializeField] private GameObject TimerPanel;

    public bool TimerActive;
    public float MaxTime;
    /// <summary>
    /// Seconds left, reset to MaxTime when the coroutine begins and in TimerRelaunch.
    /// </summary>
    public float _Time;

    public bool Pause;

    /// <summary>
    /// Keeps Launch from starting a second countdown; only TimerRelaunch clears it.
    /// </summary>
    public bool isLaunched;

    [Header("Timer Structure")]
    public List<TimerForLevel> TimerInfo = new List<TimerForLevel>();

    private void Start()
    {
        instance = this;

        // If more than one entry has the current level index, the last match sets MaxTime; with no
        // match the timer stays inactive.
        foreach (TimerForLevel a in TimerInfo)
        {
            if (a.LevelIndex == TerrainMatrix.instance.LevelStructFunction())
            {
                TimerActive = true;
                MaxTime = a.MaxTime;
                
                TimeSpan formatTime = TimeSpan.FromSeconds(MaxTime);
                // TimeSpan.Minutes and Seconds are components, so a MaxTime of 125 shows "02:05".
                string text = string.Format("{0:D2}:{1:D2}", formatTime.Minutes, formatTime.Seconds);

                TimerText.text = text;
            }
        }

        if (TimerActive)
        {
            TimerPanel.SetActive(true);
        }
        else
        {
            TimerPanel.SetActive(false);
        }

        Launch();
    }

    public static void Launch()
    {
        if (instance != null)
        {
            if (instance.TimerActive)
            {
                instance.TimerPanel.SetActive(true);
                if (!instance.isLaunched)
                {
                    // Stops any coroutine already running on this component before the new
                    // countdown starts.
                    instance.StopAllCoroutines();
                    instance.StartCoroutine(instance.TimerStart());
                    instance.isLaunched = true;
                }
            }
            else
            {
                instance.TimerPanel.SetActive(false);
            }
        }
    }

    IEnumerator TimerStart()
    {
        _Time = MaxTime;
        while (GameSystem.GetWindow(GameSystem.WindowType.Lose).activeSelf == false && 
               GameSystem.GetWindow(GameSystem.WindowType.Win).activeSelf == false)
        {
            // Waits first, so the starting value stays on screen for a full second before the
            // first decrement.
            yield return new WaitForSeconds(1);
            // While paused the loop still ticks and redraws, but the time does not fall.
            if (!Pause)
            {
                _Time--;
            }

            // A third of the limit: with MaxTime 90 the warning turns on once 29 seconds remain.
            if (_Time < MaxTime / 3)
            {
                TimerAnimator.SetBool("Warning", true);
            }

            TimeSpan formatTime = TimeSpan.FromSeconds(_Time);
            string text = string.Format("{0:D2}:{1:D2}", formatTime.Minutes, formatTime.Seconds);

            TimerText.text = text;

            // Pausing at zero stops further decrements; opening Lose then ends the loop at its
            // next check.
            if (_Time == 0)
            {
                if (GameSystem.GetWindow(GameSystem.WindowType.Win).activeSelf == false)
                {
                    GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                }
                Pause = true;
                TimerAnimator.SetBool("Warning", false);
            }
        }
    }

    public static void TimerPause(bool State)
    {
        if (instance != null)
        {
            instance.Pause = State;
        }
    }

    public static void TimerRelaunch()
    {
        if (instance != null)
        {
            // Clearing the flag lets Launch start a new coroutine, and Launch stops the old one.
            instance.isLaunched = false;
            instance._Time = instance.MaxTime;
            
            TimeSpan formatTime = TimeSpan.FromSeconds(instance.MaxTime);
            string text = string.Format("{0:D2}:{1:D2}", formatTime.Minutes, formatTime.Seconds);

            instance.TimerText.text = text;

            Launch();
        }
    }

    public GameObject GetPanel()
    {
        return TimerPanel;
    }

    /// <summary>
    /// One level's time limit, matched against the level index that TerrainMatrix reports.
    /// </summary>
    [System.Serializable]
    public struct TimerForLevel
    {
        public int LevelIndex;
        public float MaxTime;
    }
}
