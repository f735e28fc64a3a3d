/*
 * Keeps the player's boost stock, spends or buys boosts from the boost buttons, and draws each
 * button's count, cost and background sprite. BoostList is indexed by BoostTypes. Types 0 and 1
 * are spent on use. Types 2 to 4 belong to partners: they toggle on and off through PartnerBoost
 * and are refunded when switched off. Counts are read from PlayerPrefs in Awake before anything is
 * drawn, and written back on pause, quit and destroy. Every change to a count ends in SetCount,
 * which refreshes the labels, the sprites and the duplicate buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Boosts : MonoBehaviour
{
    public static Boosts instance;
    [SerializeField]
    private AdsMoneyWindow WindowAdsMoney;
    [SerializeField]
    private BuyBoostWindow WindowBuyBoost;
    [SerializeField]
    private LoseWindow LoseWindow;
    [SerializeField]
    private UIBoostButton[] Duplicates;
    /// <summary>
    /// ButtonImages and BoostSpritesList are matched to BoostList by index.
    /// </summary>
    [Header("Button Sprites")]
    [SerializeField]
    private Image[] ButtonImages;
    [SerializeField]
    private List<BoostSprites> BoostSpritesList;

    /// <summary>
    /// A value type kept in a List, so the indexer returns a copy. Every count change reads the
    /// entry, modifies it and writes it back.
    /// </summary>
    [Serializable]
    public struct Boost
    {
        public Button BoostButton;
        public Text CostText;
        public Text CountText;
        public int Count;
        public int Cost;
    }
    [Serializable]
    public struct BoostSprites
    {
        public Sprite Unavailable;
        public Sprite Active;
        public Sprite Inactive;
    }
    /// <summary>
    /// Order must follow BoostTypes. Start and SaveBoostsData expect the partner boosts at indexes
    /// 2, 3 and 4.
    /// </summary>
    [SerializeField]
    private List<Boost> BoostList;
    [SerializeField]
    private GameObject NoBoost;
    /// <summary>
    /// True while a partner boost has been paid for and switched on. The PartnerBoost effect
    /// methods read it to decide whether to apply or undo.
    /// </summary>
    public bool isActivated;
    public enum BoostTypes
    {
        TurnBack = 0,
        Hint = 1,
        Strawberry = 2,
        Pepper = 3,
        Broccoly = 4,
    }
    /// <summary>
    /// The instance is assigned first so other scripts can reach it from their Start. Counts must
    /// be loaded before SetCount draws them.
    /// </summary>
    private void Awake()
    {
        instance = this;
        LoadBoostsData();
        SetCosts();
        Validate();
    }
    private void Start()
    {
        // Only in the Game scene. It shows the one partner boost button whose BoostList index is
        // the partner value plus one (Cherry 1 → 2, Pepper 2 → 3, Broccly 3 → 4) and hides the
        // other two. Czukini matches no case, so those buttons keep their scene state.
        if (SceneManager.GetActiveScene().name.Equals(ScenesKeeper.instance.Game))
        {
            switch (PartnerBoost.CurrentType)
            {
                case PartnerBoost.Partners.Cherry:
                    BoostList[2].BoostButton.gameObject.SetActive(true);
                    BoostList[3].BoostButton.gameObject.SetActive(false);
                    BoostList[4].BoostButton.gameObject.SetActive(false);
                    NoBoost.SetActive(false);
                    break;
                case PartnerBoost.Partners.Pepper:
                    BoostList[3].BoostButton.gameObject.SetActive(true);
                    BoostList[2].BoostButton.gameObject.SetActive(false);
                    BoostList[4].BoostButton.gameObject.SetActive(false);
                    NoBoost.SetActive(false);
                    break;
                case PartnerBoost.Partners.Broccly:
                    BoostList[4].BoostButton.gameObject.SetActive(true);
                    BoostList[3].BoostButton.gameObject.SetActive(false);
                    BoostList[2].BoostButton.gameObject.SetActive(false);
                    NoBoost.SetActive(false);
                    break;
            }
            // This check runs after the switch, so an empty level lookup shows NoBoost even when a
            // partner case has just hidden it.
            if ((TerrainMatrix.instance.GetPositionFromLevelStruct(2).Length) == 0)
            {
                NoBoost.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Ignored while any person is moving. With stock left, the boost is applied. With none left,
    /// an active partner boost is switched off and refunded. Otherwise the buy window opens if
    /// money covers Cost, or the money-for-ads window if it does not.
    /// </summary>
    public void UseBoost(int Index)
    {
        if (Person.AllPersonsNotMoving())
        {
            if (BoostList[Index].Count > 0)
            {
                LoseWindow.CloseWindow();
                Boost boostInQuestion;
                switch ((BoostTypes)Index)
                {
                    case BoostTypes.TurnBack:
                        // Turning back needs a recorded state for every person, so one empty
                        // history blocks it.
                        bool CanNotPass = false;
                        foreach (var list in TurnsChronicles.instance.PersonState)
                        {
                            if (list.Value.Count == 0)
                            {
                                CanNotPass = true;
                            }
                        }
                        // If the turn back is refused, no boost is spent, but the lose window has
                        // already closed.
                        if ((TurnsChronicles.TurnCounter > 0) && (CanNotPass == false))
                        {
                            TurnsChronicles.TurnCounter--;
                            TurnBackBoost();
                            boostInQuestion = BoostList[Index];
                            boostInQuestion.Count--;
                            BoostList[Index] = boostInQuestion;
                        }
                        break;
                    case BoostTypes.Hint:
                        HintBoost();
                        boostInQuestion = BoostList[Index];
                        boostInQuestion.Count--;
                        BoostList[Index] = boostInQuestion;
                        break;
                    default:
                        // Partner boosts toggle. isActivated is set before PartnerBoostBtn because
                        // the effect reads it. Activating spends one boost and the next press
                        // refunds it, e.g. count 1 → 0 on, then back to 1 off.
                        if (isActivated == false)
                        {
                            isActivated = true;
                            PartnerBoostBtn();
                            boostInQuestion = BoostList[Index];
                            boostInQuestion.Count--;
                            BoostList[Index] = boostInQuestion;
                            SetCount();
                        }
                        else
                        {
                            isActivated = false;
                            PartnerBoostBtn();
                            boostInQuestion = BoostList[Index];
                            boostInQuestion.Count++;
                            BoostList[Index] = boostInQuestion;
                            SetCount();
                        }
                        break;
                }
                Validate();
            }
            else if (Index == 2 || Index == 3 || Index == 4)
            {
                // Activation may have spent the last boost and left the count at 0. So cancelling
                // is handled here as well, and it refunds the boost instead of offering a
                // purchase.
                if (isActivated == true)
                {
                    isActivated = false;
                    PartnerBoostBtn();
                    Boost boostInQuestion = BoostList[Index];
                    boostInQuestion.Count++;
                    BoostList[Index] = boostInQuestion;
                    SetCount();
                }
                else if (CharacterResources.GetMoney() >= BoostList[Index].Cost)
                {
                    WindowBuyBoost.OpenBuyBoostWindow(Index);
                }
                else
                {
                    WindowAdsMoney.OpenWindow();
                }
            }
            else if (CharacterResources.GetMoney() >= BoostList[Index].Cost)
            {
                WindowBuyBoost.OpenBuyBoostWindow(Index);
            }
            else
            {
                WindowAdsMoney.OpenWindow();
            }
        }
    }
    /// <summary>
    /// Uses the same money check as the zero-stock path of UseBoost, without the moving or stock
    /// checks. The count is not changed here.
    /// </summary>
    public void BuyBoost(int Index)
    {
        if (CharacterResources.GetMoney() >= BoostList[Index].Cost)
        {
            WindowBuyBoost.OpenBuyBoostWindow(Index);
        }
        else
        {
            WindowAdsMoney.OpenWindow();
        }
        Validate();
    }

    public void TurnBackBoost()
    {
        SwipeManager.SetMoveAvailable(false);
        TurnBack.TurnBackForAllMovedCharacters();
    }
    public void HintBoost()
    {
        Hint.HintActivated();
    }

    /// <summary>
    /// Dispatches to the current partner's effect. Czukini matches no case and does nothing.
    /// </summary>
    public void PartnerBoostBtn()
    {
        switch (PartnerBoost.CurrentType)
        {
            case (PartnerBoost.Partners.Cherry):
                PartnerBoost.UseBoostStrawberry();
                break;
            case (PartnerBoost.Partners.Pepper):
                PartnerBoost.UseBoostPepper();
                break;
            case (PartnerBoost.Partners.Broccly):
                PartnerBoost.UseBoostBroccly();
                break;
        }
    }
    /// <summary>
    /// Clears the flag without a refund, so the boost spent on activation stays spent. Sprites are
    /// not redrawn here.
    /// </summary>
    public void DeactivateAfterUse()
    {
        isActivated = false;
    }

    /// <summary>
    /// Returns a copy, so changing its Count does not touch the stock. Use AddBoost to change
    /// counts.
    /// </summary>
    public Boost GetBoost(BoostTypes Type)
    {
        return BoostList[(int)Type];
    }
    public void AddBoost(BoostTypes Type,int count = 1)
    {
        Boost BoostInQuestion = BoostList[(int)Type];
        BoostInQuestion.Count += count;
        BoostList[(int)Type] = BoostInQuestion;
        Validate();
    }
    private void CheckIfBoostsAvailable()
    {
        foreach (var boost in BoostList)
        {
            if (boost.Count != 0)
            {
                boost.BoostButton.interactable = true;
            }
            else
            {
                boost.BoostButton.interactable = false;
            }
        }
    }
    private void Validate()
    {
        SetCount();
    }

    private void SetCosts()
    {
        foreach (var boost in BoostList)
        {
            if (boost.CostText != null)
            {
                boost.CostText.text = boost.Cost.ToString();
            }
        }
    }
    /// <summary>
    /// Sets each label to "x" plus the count. Each background becomes Unavailable at zero and
    /// Inactive otherwise. The current partner's button (index CurrentType + 1, e.g. Pepper 2 → 3)
    /// shows Active while isActivated. Cost labels appear only at zero stock. Entries past the end
    /// of ButtonImages get no sprite.
    /// </summary>
    public void SetCount()
    {
        foreach (var boost in BoostList)
        {
            if (boost.CountText != null)
            {
                boost.CountText.text = "x" + boost.Count.ToString();
            }
            if (boost.Count == 0)
            {
                //Background Buttons logics
                //Unavailable
                if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                {
                    // IndexOf compares Boost structs field by field, so it yields the first entry
                    // equal to this one.
                    ButtonImages[BoostList.IndexOf(boost)].sprite = BoostSpritesList[BoostList.IndexOf(boost)].Unavailable;
                }
                if (BoostList.IndexOf(boost) == (int)PartnerBoost.CurrentType + 1)
                {
                    if (isActivated)
                    {
                        if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                        {
                            ButtonImages[(int)PartnerBoost.CurrentType + 1].sprite = BoostSpritesList[(int)PartnerBoost.CurrentType + 1].Active;
                        }
                    }
                    else
                    if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                    {
                        ButtonImages[(int)PartnerBoost.CurrentType + 1].sprite = BoostSpritesList[(int)PartnerBoost.CurrentType + 1].Unavailable;
                    }
                }
                //Icons logics
                //Unavailable
                if (boost.CostText != null)
                {
                    boost.CostText.gameObject.SetActive(true);
                }
            }
            else
            {
                //Background Buttons logics
                //Inactive
                if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                {
                    ButtonImages[BoostList.IndexOf(boost)].sprite = BoostSpritesList[BoostList.IndexOf(boost)].Inactive;
                }
                if (BoostList.IndexOf(boost) == (int)PartnerBoost.CurrentType + 1)
                {
                    if (isActivated)
                    {
                        if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                        {
                            ButtonImages[(int)PartnerBoost.CurrentType + 1].sprite = BoostSpritesList[(int)PartnerBoost.CurrentType + 1].Active;
                        }
                    }
                    else
                    if (ButtonImages != null && BoostList.IndexOf(boost) >= 0 && BoostList.IndexOf(boost) < ButtonImages.Length)
                    {
                        ButtonImages[(int)PartnerBoost.CurrentType + 1].sprite = BoostSpritesList[(int)PartnerBoost.CurrentType + 1].Inactive;
                    }
                }
                if (boost.CostText != null)
                {
                    //Icons logics
                    //Inactive
                    boost.CostText.gameObject.SetActive(false);
                }

            }
        }
        // Duplicate buttons are refreshed after the main ones.
        if (Duplicates != null && Duplicates.Length > 0)
        {
            foreach (var duplicate in Duplicates)
            {
                duplicate.UpdateCount();
                duplicate.UpdateIcon();
            }
        }
    }

    //SAVE & LOAD 

    void SaveBoostsData()
    {
        // A partner boost that is switched on has already been spent, so one is added back to its
        // saved value only. For example, Pepper active with count 1 saves 2 under
        // "Boosts.Count.3".
        int refundIndex = -1;
        if (isActivated)
        {
            switch (PartnerBoost.CurrentType)
            {
                case PartnerBoost.Partners.Cherry:
                    refundIndex = 2;
                    break;
                case PartnerBoost.Partners.Pepper:
                    refundIndex = 3;
                    break;
                case PartnerBoost.Partners.Broccly:
                    refundIndex = 4;
                    break;
            }
        }
        for (int i = 0; i < BoostList.Count; i++)
        {
            int savedCount = BoostList[i].Count + (i == refundIndex ? 1 : 0);
            PlayerPrefs.SetInt("Boosts.Count." + i, savedCount);
        }
    }
    void LoadBoostsData()
    {
        for (int i = 0; i < BoostList.Count; i++)
        {
            Boost boost = BoostList[i];
            // A missing key loads as 0. Each Count set on the list is replaced by the saved value.
            boost.Count = PlayerPrefs.GetInt("Boosts.Count." + i, 0);
            BoostList[i] = boost;
        }
    }
    /// <summary>
    /// Saves only when the app pauses, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveBoostsData();
        }
    }
    void OnApplicationQuit()
    {
        SaveBoostsData();
    }
    void OnDestroy()
    {
        SaveBoostsData();
    }
}
