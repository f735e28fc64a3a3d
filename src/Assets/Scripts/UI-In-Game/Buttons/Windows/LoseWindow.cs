/*
 * Runs the lose screen. On enable it pauses the game by setting timeScale to 0, plays the lose
 * sound and starts a CloseTime-second countdown shown as an image fill and a whole-second number.
 * When the countdown ends it swaps Step1 for Step2. Disabling the window restores timeScale to 1.
 * Repeat spends one energy and reloads the game scene, or opens the energy window at zero energy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoseWindow : Window
{
    [SerializeField]
    private Image TimerImage;

    [SerializeField]
    private Text Timer;

    [SerializeField]
    private Button RepeatButton;

    [SerializeField]
    private GameObject Step1;

    [SerializeField]
    private GameObject Step2;

    [SerializeField]
    private RectTransform Boost1;

    [SerializeField]
    private RectTransform Boost2;

    public float CloseTime;

    private float _TimeVariable;

    private void OnEnable()
    {
        _TimeVariable = CloseTime;

        TimerImage.fillAmount = _TimeVariable / CloseTime;

        StartCoroutine(TimerCount());

        // While the level timer is active, the first boost is hidden and the second is anchored at
        // bottom centre.
        if (LevelTimer.instance.TimerActive)
        {
            Boost1.gameObject.SetActive(false);

            Boost2.anchorMax = new Vector2(0.5f, 0);
            Boost2.anchorMin = new Vector2(0.5f, 0);
            Boost2.anchoredPosition = new Vector2(0, Boost2.anchoredPosition.y);
        }

       

        FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Lose);

        Time.timeScale = 0;
    }

    public void ChangeLay()
    {
        Step1.SetActive(false);
        Step2.SetActive(true);
    }

    private IEnumerator TimerCount()
    {
        while(_TimeVariable > 0)
        {
            // Real-time waits and unscaled deltas keep the countdown running while timeScale is 0.
            yield return new WaitForSecondsRealtime(Time.unscaledDeltaTime);
            _TimeVariable -= Time.unscaledDeltaTime;

            TimerImage.fillAmount = _TimeVariable / CloseTime;

            // Rounds up for display, so 2.3 s left shows 3.
            Timer.text = ((int)_TimeVariable + 1).ToString();

            if(_TimeVariable <= 0)
            {
                ChangeLay();
            }
        }
    }

    public void Home()
    {
        LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
    }

    public void Map()
    {
        LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
    }

    public void Repeat()
    {
        if (CharacterResources.GetEnergy() == 0)
        {
            GameSystem.instance.GetEnergyWindow().OpenWindow();
        }
        else
        {
            CharacterResources.DecEnergy(1);

            Energy.AddRemainTime();

            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
        }
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }
}
