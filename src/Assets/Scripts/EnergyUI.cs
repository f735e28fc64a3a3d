/*
 * Shows the energy refill countdown through one scene instance kept in a static field, so static
 * callers can update it without a reference. CheckEnergyState hides the timer when energy is full
 * or endless. SetToTextTimer shows or hides it and writes the remaining time as mm:ss.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyUI : MonoBehaviour
{
    public static EnergyUI instance;
    float time;

    [SerializeField] private Text TimeText;
    [SerializeField] private Image TimerIcon;
    private void Awake()
    {
        instance = this;
        CheckEnergyState();
    }
    public static void PlayAnim()
    {
        if (instance != null)
        {
        }
    }
    public static void CheckEnergyState()
    {
        if (instance != null)
        {

            if (CharacterResources.GetEnergy() == CharacterResources.MaxEnergy || CharacterResources.EndlessMode)
            {
                instance.TimerIcon.enabled = false;
                instance.TimeText.enabled = false;
            }
        }
    }

    public static void SetToTextTimer(float current, float limit)
    {
        if (instance != null)
        {
            // Example: current 30 and limit 300 give 270 seconds, shown as 04:30. A current of 0
            // or one past the limit hides the timer. TimeSpan.Minutes excludes hours, so waits of
            // an hour or more wrap.
            float time = limit - current;
            if (current > limit || current == 0)
            {
                instance.TimeText.enabled = false;
                instance.TimerIcon.enabled = false;
            }
            else
            {
                instance.TimeText.enabled = true;
                instance.TimerIcon.enabled = true;
            }
            System.TimeSpan Time = System.TimeSpan.FromSeconds(time);
            string secondstext = string.Format("{0:D2}:{1:D2}", Time.Minutes, Time.Seconds);
            instance.TimeText.text = secondstext;
        }
    }
}
