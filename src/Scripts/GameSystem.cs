/*
 * Runs one level scene: it works out the level's global number, starts its opening speech, and
 * keeps the move lock in sync with what is moving. The first instance registers itself in a static
 * field, and every static helper reads that field, so most helpers do nothing (or return 0) when
 * no instance exists. Windows live in an array indexed by WindowType, so the array order set in
 * the Inspector must match the enum order. Opening Win or Lose also records level progress or the
 * reason for losing, and destroying the object resets shared static flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameSystem : MonoBehaviour
{
    public static GameSystem instance;

    /// <summary>
    /// The numeric values (Win 0, Lose 1, Exit 2, Pause 3) are used as indexes into Windows.
    /// </summary>
    public enum WindowType
    {
        Win,
        Lose,
        Exit,
        Pause
    }

    /// <summary>
    /// Coins earned in the current level, read by the win window through GetMoneyInSession.
    /// </summary>
    private int MoneyInSession;
    [SerializeField]
    private EnergyWindow WindowEnergy;
    [SerializeField]
    private GameObject CausePanel;
    [SerializeField]
    private Text CauseText;
    [SerializeField]
    private Window[] Windows;
    /// <summary>
    /// Set from Start when the global level number is 47, 48 or 49.
    /// </summary>
    public bool isQuest;
    /// <summary>
    /// One-shot flag: OpenWindow(Lose) reads it and then clears it, so it must be set again before
    /// each loss that should show a cause.
    /// </summary>
    public bool WithCause;
    public bool LastLevel;

    private void Start()
    {
        if (TerrainMatrix.instance.LevelStructFunction() == 47 || TerrainMatrix.instance.LevelStructFunction() == 48 || TerrainMatrix.instance.LevelStructFunction() == 49)
        {
            isQuest = true;
        }

        // Only the first instance registers, applies the skin flag and starts the move-check loop;
        // a later copy still plays the speech below.
        if (instance == null)
        {
            instance = this;
            if(SkinShopManager.GetActiveSkinIndex() == 9)
            {
                Player.SuperSkin = true;
            }
            StartCoroutine(CheckMove());
        }

        // Level 50 gets a dialog call; every other level passes its global number to CallSpeach.
        if(LevelStructFunction() == 50)
        {
            SpeechControl.CallDialog(0, 50, false);
        }
        else
        {
            SpeechControl.CallSpeach(LevelStructFunction(), false);
        }
    }

    /// <summary>
    /// Polls every 0.1 s for the life of the object. Moves are blocked while a boost is destroying
    /// or moving something, and otherwise only while some person or movable terrain is still
    /// moving.
    /// </summary>
    private IEnumerator CheckMove()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.1f);
            if(!SwipeManager.instance.DestroyByBoost && !SwipeManager.instance.MoveByBoost)
            {
                SwipeManager.SetMoveAvailable(AllPersonsNotMoving());
            }
            else
            {
                SwipeManager.SetMoveAvailable(false);
            }
        }
    }

    public EnergyWindow GetEnergyWindow()
    {
        return instance.WindowEnergy;
    }

    public static void OpenWindow(WindowType Type)
    {
        if(instance != null)
        {
            // The target opens only if it is inactive and no window is active at that step.
            // Windows before the target are already closed by then, but later ones are not.
            // Example: opening Pause (3) while Win (0) is open closes Win at i=0 and then opens
            // Pause. Opening Win while Pause is open leaves Win shut, because Pause is only closed
            // at i=3.
            for (int i = 0; i < instance.Windows.Length; i++)
            {
                if (i == (int)Type)
                {
                    if (!instance.Windows[i].gameObject.activeSelf)
                    {
                        bool canOpen = true;
                        for (int j = 0; j < instance.Windows.Length; j++)
                        {
                            if (instance.Windows[j].gameObject.activeSelf)
                            {
                                canOpen = false;
                            }
                        }

                        if (canOpen)
                        {
                            instance.Windows[i].OpenWindow();
                        }
                    }
                }
                else
                {
                    if (instance.Windows[i].gameObject.activeSelf)
                    {
                        instance.Windows[i].CloseWindow();

                    }
                }
            }
        }

        if(Type == WindowType.Win)
        {
            // Progress runs only while CurrentLevel is a valid index in the current task list.
            if(TerrainMatrix.CurrentLevel < Tasks.instance.TasksGroup[Tasks.ListNumber].Count)
            {
                if(Tasks.ListNumber == Tasks.instance.TasksGroup.Count - 1)
                {
                    // Winning the last level of the last list sets LastLevel and stores the
                    // all-sequences-open flag in PlayerPrefs so it persists.
                    if(TerrainMatrix.CurrentLevel == Tasks.instance.TasksGroup[Tasks.ListNumber].Count - 1)
                    {
                        instance.LastLevel = true;

                        Debug.Log("AllSequenceAreOpen setted");
                        MapOpenSequence.AllSequenceAreOpen = 1;
                        PlayerPrefs.SetInt("MapOpenSequencer.AllSequenceAreOpen", MapOpenSequence.AllSequenceAreOpen);
                    }
                }

                // Winning level index 4 of list 1 unlocks the partner shop button and stores that
                // flag in PlayerPrefs.
                if(Tasks.ListNumber == 1)
                {
                    if (TerrainMatrix.CurrentLevel == 4)
                    {
                        Debug.Log("Open");
                        PartnerShopBlockButton.Open = 1;
                        PlayerPrefs.SetInt("PartnerShopBlockButton.Open", 1);
                    }
                }

                Analytics.SendAnalytics("Игровой процесс", "Уровни", "Уровень " + instance.LevelStructFunction() + " пройден");
                Tasks.SetComplited(Tasks.ListNumber, TerrainMatrix.CurrentLevel, true);
                SkinShopManager.FromStartscreen = true;
                PartnerShopManager.FromStartscreen = false;
            }
        }

        if (Type == WindowType.Lose && instance != null)
        {
            // The cause text depends on the collect type of the evidence mode; other types leave
            // the previous text in place.
            if(instance.WithCause)
            {
                instance.CausePanel.SetActive(true);
                switch (EvidenceMode.instance.Type)
                {
                    case EvidenceMode.CollectTypes.Evidence:
                        instance.CauseText.text = Localizator.GetTextValue("Extra.Lose.Evidence");
                        break;
                    case EvidenceMode.CollectTypes.Soda:
                        instance.CauseText.text = Localizator.GetTextValue("Extra.Lose.Soda");
                        break;
                }
            }
            else
            {
                instance.CausePanel.SetActive(false);
            }
            instance.WithCause = false;
        }
    }

    public static GameObject GetWindow(WindowType Type)
    {
        // Has no null check, so it needs a registered instance.
        return instance.Windows[(int)Type].gameObject;
    }

    public static void UpdateMoneyUI()
    {
        if(instance != null)
        {
            // The Win slot must hold a CompleteWindow, or this cast throws.
            CompleteWindow CompleteWindow = (CompleteWindow)instance.Windows[(int)WindowType.Win];
            CompleteWindow.UpdateText();
        }
    }

    public static void AddMoneyInSession(int Money)
    {
        // Zero and negative amounts are ignored, while SetMoneyInSession accepts zero, which
        // allows a reset.
        if (instance != null && Money > 0)
        {
            instance.MoneyInSession += Money;
        }
    }
    public static void SetMoneyInSession(int Money)
    {
        if (instance != null && Money >= 0)
        {
            instance.MoneyInSession = Money;
        }
    }

    public static int GetMoneyInSession()
    {
        if (instance != null)
        {
            return instance.MoneyInSession;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Scans every registry and skips null entries, so empty registries give true.
    /// </summary>
    public static bool AllPersonsNotMoving()
    {
        bool isAllPersonsNotMoving = true;

        foreach (Player.State State in Player.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        foreach (Partner.State State in Partner.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        foreach (Enemy.State State in Enemy.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        foreach (StrongEnemy.State State in StrongEnemy.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        foreach (MovableTerrain.State State in MovableTerrain.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        foreach (Informator.State State in Informator.instances)
        {
            if (State.instance != null && State.instance.isMoving == true)
            {
                isAllPersonsNotMoving = false;
            }
        }
        return isAllPersonsNotMoving;
    }

    /// <summary>
    /// Returns a 1-based level number across all lists. Example: with lists of 10 and 12 levels,
    /// ListNumber 1 and CurrentLevel 3, the result is 10 + 3 + 1 = 14.
    /// </summary>
    public int LevelStructFunction()
    {
        int Sum = 0;

        for (int i = 0; i < Tasks.ListNumber; i++)
        {
            Sum += Tasks.instance.TasksGroup[i].Count;
        }

        Sum += TerrainMatrix.CurrentLevel + 1;

        return Sum;
    }

    /// <summary>
    /// The first Back shows the Exit window, and a second Back while it is open loads the map
    /// scene.
    /// </summary>
    public void Back()
    {
        if(!Windows[(int)WindowType.Exit].gameObject.activeSelf)
        {
            Windows[(int)WindowType.Exit].OpenWindow();
        }
        else
        {
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
        }
    }

    private void LateUpdate()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    /// <summary>
    /// Clears static state shared with the next scene: the person count, the skin flag that Start
    /// set for skin index 9, and the berserk flag.
    /// </summary>
    private void OnDestroy()
    {
        Person.Count = 0;

        if (SkinShopManager.GetActiveSkinIndex() == 9)
        {
            Player.SuperSkin = false;
        }

        Player.isBerserk = false;
    }
}
