/*
 * Drives the level-complete screen. On enable it starts a coroutine that counts the session money
 * up on screen, adjusts the Next label and the double-reward button to the level and progress
 * state, and plays the win sound. Home, Map and the map branch of Next add the session money to
 * the character before loading a scene. Next either shows the comic, returns to the map, or spends
 * one energy and reloads the game scene. At zero energy it opens the energy window instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompleteWindow : Window
{
    private int MoneyCash;

    [SerializeField]
    private Button NextButton;

    [SerializeField]
    private Text NextText;

    [SerializeField]
    private Button X2Button; 

    [SerializeField]
    private Text TextCash;

    [SerializeField]
    private ParticleSystem Particle;

    [SerializeField]
    private GameObject Comics;

    public float TimeFill;

    /// <summary>
    /// Set when the current level is the last index of the current task group. Next then reloads
    /// the same level index instead of advancing it.
    /// </summary>
    private bool LastInGroup;

    private void OnEnable()
    {
        UpdateText();

        if (MapOpenSequence.AllSequenceAreOpen == 1)
        {
            NextButton.interactable = false;
            NextText.text = Localizator.GetTextValue("Complete").ToUpper();
        }

        if (TerrainMatrix.CurrentLevel >= Tasks.instance.TasksGroup[Tasks.ListNumber].Count - 1)
        {
            NextText.text = Localizator.GetTextValue("Complete").ToUpper();
            LastInGroup = true;
        }

        // X2 is hidden when the level is already complete or nothing was earned. Next then moves
        // to horizontal centre and keeps its vertical position.
        if (Tasks.instance.TasksGroup[Tasks.ListNumber][TerrainMatrix.CurrentLevel].Complete || GameSystem.GetMoneyInSession() == 0)
        {
            X2Button.gameObject.SetActive(false);
            NextButton.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, NextButton.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
        }

        if (GameSystem.GetMoneyInSession() == 0)
        {
            Particle.startLifetime = 0;
        }

        FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Win);
    }

    public void X2()
    {
        UnityAds.ShowAd(3, null);
    }

    public void CallbackX2()
    {
        X2Button.gameObject.SetActive(false);
        NextButton.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, NextButton.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
    }

    public void Home()
    {
        CharacterResources.AddMoney(GameSystem.GetMoneyInSession());

        LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
    }

    public void Map()
    {
        CharacterResources.AddMoney(GameSystem.GetMoneyInSession());

        LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
    }

    public void Next()
    {
        if(GameSystem.instance.LastLevel)
        {
            if (Comics != null)
            {
                Comics.SetActive(true);
            }
            else
            {
                CharacterResources.AddMoney(GameSystem.GetMoneyInSession());

                LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
            }
        }
        else
        {
            // With zero energy nothing is spent and no scene loads; the energy window opens
            // instead.
            if (CharacterResources.GetEnergy() == 0)
            {
                GameSystem.instance.GetEnergyWindow().OpenWindow();
            }
            else
            {
                CharacterResources.DecEnergy(1);

                Energy.AddRemainTime();

                if (!LastInGroup)
                {
                    TerrainMatrix.CurrentLevel++;
                }

                CharacterResources.AddMoney(GameSystem.GetMoneyInSession());

                LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
            }
        }
    }

    public void UpdateText()
    {
        if (TextCash != null)
        {
            StartCoroutine(MoneyCounter());
        }
    }

    private IEnumerator MoneyCounter()
    {
        // Spreads the count over TimeFill real seconds. For example, a TimeFill of 2 with 40 coins
        // waits 0.05 s per coin. With zero money the loop never runs.
        float Speed = TimeFill / GameSystem.GetMoneyInSession();

        Particle.startLifetime = 2.1f;

        while (MoneyCash < GameSystem.GetMoneyInSession())
        {
            yield return new WaitForSecondsRealtime(Speed);

            if (MoneyCash < GameSystem.GetMoneyInSession())
            {
                MoneyCash++;
            }

            TextCash.text = MoneyCash.ToString();

            // Once the display reaches the session total, the value is clamped and the particles
            // stop.
            if(MoneyCash >= GameSystem.GetMoneyInSession())
            {
                MoneyCash = GameSystem.GetMoneyInSession();
                Particle.startLifetime = 0;
            }
        }
    }
}
