/*
 * Runs the partner shop screen, where partners are bought or selected by index; ownership and the
 * current choice are kept in PlayerPrefs, and money goes through CharacterResources. Start marks
 * partner 0 as owned, reapplies the saved choice and starts an endless coroutine that eases the
 * partner strip toward a normalized target between two points. Clicks and horizontal drags both
 * move that target and the centered partner, whose animator is switched to the chosen state. The
 * buy and ads windows feed back through OnClick_YesBuyPartner and ADS_CallBack, which redraw the
 * balance and buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PartnerShopManager : MonoBehaviour
{
    /// <summary>
    /// Ownership keys are this prefix with the partner index appended: index 2 gives
    /// "Partner_IsOpen_SaveKey2", stored as 1 when owned.
    /// </summary>
    public static readonly string Partner_IsOpen_SaveKey = "Partner_IsOpen_SaveKey";
    public static readonly string Partner_Current_SaveKey = "Partner_Current_SaveKey";



    [SerializeField]
    private GameObject WindowAds;
    [SerializeField]
    private GameObject WindowBuyPartner;
    [SerializeField]
    private Window FirstEnterWindow;

    
    [Space(7)]
    [SerializeField]
    private Sprite DefaultSprite;
    [SerializeField]
    private Sprite ChoosenSprite;


    [Space(7)]
    [SerializeField]
    private PartnerShopManager_Helper.PartnerInfo[] PartnersInfo;
    private int partnerInCenter;
    /// <summary>
    /// Remembered by OnClick_Partner when the buy window opens, so the confirm button knows which
    /// partner to buy.
    /// </summary>
    private int partnerForBuy;



    [Space(7)]
    [SerializeField]
    private Text CurrencyTotalCount;

    
    [Space(7)]
    [SerializeField]
    private RectTransform Partners;
    [SerializeField]
    private RectTransform StartPoint;
    [SerializeField]
    private RectTransform EndPoint;

    [SerializeField]
    private float dragMinDistance = 70f;
    [SerializeField]
    private float shiftStep = .33f;
    private float dragBeginMousePosX;
    /// <summary>
    /// Position along the StartPoint to EndPoint line, kept in 0..1: 0 puts the strip at StartPoint
    /// and 1 at EndPoint.
    /// </summary>
    private float shiftTargetValue;



    void Start()
    {
        
        CurrencyTotalCount.text = CharacterResources.GetMoney().ToString();

        // Partner 0 is marked owned on every start, so it can be selected without buying.
        PlayerPrefs.SetInt(Partner_IsOpen_SaveKey + 0, 1);

        OnClick_Partner(PlayerPrefs.GetInt(Partner_Current_SaveKey, 0));

        StartCoroutine(PartnersShifting());

        if (PlayerPrefs.GetInt(FirstEnterSaveKey_Partners, 0) == 0)
        {
            FirstEnterWindow.OpenWindow();
            PlayerPrefs.SetInt(FirstEnterSaveKey_Partners, 1);
        }
    }
    private void LateUpdate()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            OnClick_Back();
        }
    }

    /// <summary>
    /// The price was compared with the balance in OnClick_Partner before this window opened; this
    /// saves ownership and the new choice, redraws the buttons and deducts the price.
    /// </summary>
    public void OnClick_YesBuyPartner()
    {
        PlayerPrefs.SetInt(Partner_IsOpen_SaveKey + partnerForBuy, 1);
        PlayerPrefs.SetInt(Partner_Current_SaveKey, partnerForBuy);

        UpdatePartnerList(partnerForBuy);

        CharacterResources.DecMoney(PartnersInfo[partnerForBuy].price);
        CurrencyTotalCount.text = CharacterResources.GetMoney().ToString();

        // Buying partner 1, 2 or 3 sets the boost count saved under that index plus one to 1.
        if (partnerForBuy == 1)
        {
            PlayerPrefs.SetInt("Boosts.Count.2", 1);
        }
        if (partnerForBuy == 2)
        {
            PlayerPrefs.SetInt("Boosts.Count.3", 1);
        }
        if (partnerForBuy == 3)
        {
            PlayerPrefs.SetInt("Boosts.Count.4", 1);
        }
        WindowBuyPartner.GetComponent<Window>().CloseWindow();
    }
    public void OnClick_Partner(int partner)
    {
        if (PlayerPrefs.GetInt(Partner_IsOpen_SaveKey + partner, 0) == 1)
        {
            PlayerPrefs.SetInt(Partner_Current_SaveKey, partner);
            UpdatePartnerList(partner);
        }
        else
        {
            // An unowned partner opens the ads offer when money is short, or otherwise remembers
            // the index and asks for confirmation; in every case the strip still scrolls to it
            // below.
            if (CharacterResources.GetMoney() < PartnersInfo[partner].price)
            {
                WindowAds.GetComponent<AdsMoneyWindow>().OpenWindow();
            }
            else
            {
                partnerForBuy = partner;
                WindowBuyPartner.GetComponent<Window>().OpenWindow();
            }         
        }


        ChangeShiftTargetValue(partner);
    }
    private void UpdatePartnerList(int newPartner)
    {
        // Owned partners show the Choose label with the coin hidden, and unowned ones show their
        // price. Every button is reset to the default sprite before the selected one is marked.
        for (int i = 0; i < PartnersInfo.Length; i++)
        {
            if (PlayerPrefs.GetInt(Partner_IsOpen_SaveKey + i, 0) == 1)
            {
                PartnersInfo[i].CoinIcon.enabled = false;
                PartnersInfo[i].MainBtn.GetComponentInChildren<Text>().text = Localizator.GetTextValue("Shop.Choose");
            }
            else
            {
                PartnersInfo[i].MainBtn.GetComponentInChildren<Text>().text = PartnersInfo[i].price.ToString();
            }
            PartnersInfo[i].MainBtn.gameObject.GetComponent<Image>().sprite = DefaultSprite;
        }
        PartnersInfo[newPartner].MainBtn.gameObject.GetComponent<Image>().sprite = ChoosenSprite;
        PartnersInfo[newPartner].MainBtn.GetComponentInChildren<Text>().text = Localizator.GetTextValue("Shop.Choosen");
    }



    public void OnDrag_Begin()
    {
        dragBeginMousePosX = Input.mousePosition.x;
    }
    /// <summary>
    /// A drag counts only past dragMinDistance pixels. Dragging left (x from 400 to 300, 100 &gt;
    /// 70) brings the next partner to the center, and dragging right brings the previous one, both
    /// clamped to the array range.
    /// </summary>
    public void OnDrag_End()
    {
        if (Input.mousePosition.x < dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(shiftStep);
                partnerInCenter = Mathf.Clamp(partnerInCenter + 1, 0, PartnersInfo.Length - 1);
                ChangePartnerAnimatorState();
            }
        }
        else if (Input.mousePosition.x > dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(-shiftStep);
                partnerInCenter = Mathf.Clamp(partnerInCenter - 1, 0, PartnersInfo.Length - 1);
                ChangePartnerAnimatorState();
            }
        }
    }
    /// <summary>
    /// The target is partner × shiftStep, clamped to 1: with 0.33, partner 3 gives 0.99 and partner
    /// 4 would clamp to 1.
    /// </summary>
    private void ChangeShiftTargetValue(int partner)
    {
        float shift = 0;

        for (int i = 0; i < partner; i++)
        {
            shift = shift + shiftStep;
        }

        shiftTargetValue = Mathf.Clamp(shift, 0, 1);

        partnerInCenter = partner;
        ChangePartnerAnimatorState();
    }
    private void ChangeShiftTargetValue(float step)
    {
        shiftTargetValue = Mathf.Clamp(shiftTargetValue + step, 0, 1);
    }
    private IEnumerator PartnersShifting()
    {
        float speed = 3f;
        while (true)
        {
            // Each frame the strip covers speed × deltaTime of the remaining distance, about 0.05
            // at 60 fps, so it slows as it nears the target. The loop has no exit of its own.
            Vector3 TargetPoint = Vector3.Lerp(StartPoint.position, EndPoint.position, shiftTargetValue);

            Partners.position = Vector3.Lerp(Partners.position, TargetPoint, speed * Time.deltaTime);
            yield return null;
        }

    }

        private void ChangePartnerAnimatorState()
    {
        // Each partner is set to default with an opposite pair of bools, and then only the
        // centered one is flipped to chosen.
        foreach (PartnerShopManager_Helper.PartnerInfo i in PartnersInfo)
        {
            i._Animator.SetBool("EmptyToChoosen", false);
            i._Animator.SetBool("ChoosenToDefault", true);
        }
        PartnersInfo[partnerInCenter]._Animator.SetBool("EmptyToChoosen", true);
        PartnersInfo[partnerInCenter]._Animator.SetBool("ChoosenToDefault", false);
    }



    public void OnClick_YesShowADS()
    {
        UnityAds.ShowAd(2, null);
        WindowAds.SetActive(false);
    }
    public void ADS_CallBack()
    {
        CurrencyTotalCount.text = CharacterResources.GetMoney().ToString();
        UpdatePartnerList(PlayerPrefs.GetInt(Partner_Current_SaveKey, 0));
    }



    /// <summary>
    /// FromStartscreen is static, so the scene that opened the shop has to set it beforehand for
    /// Back to return to the start screen rather than the map.
    /// </summary>
    public void OnClick_Back()
    {
        if (PartnerShopManager.FromStartscreen)
        {
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
        }
        else
        {
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
        }
    }

    public static bool FromStartscreen = false;

    string FirstEnterSaveKey_Partners = "FirstEnterSaveKey_Partners";
}
namespace PartnerShopManager_Helper
{
    [System.Serializable]
    public class PartnerInfo
    {
        public int price;
        public Button MainBtn;
        public Animator _Animator;
        public Image CoinIcon;
    }
}
