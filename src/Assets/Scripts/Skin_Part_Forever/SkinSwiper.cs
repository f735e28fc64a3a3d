/*
 * Scrolls a row of skins by easing the Skins RectTransform toward a point between StartPoint and
 * EndPoint, chosen by a normalized target from 0 to 1. Button clicks jump to a skin index, and
 * drags move the target by one step. A coroutine started in Start moves the row toward the target
 * every frame. skinSInCenter tracks which skin's animator is put into the chosen state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SkinShopManager_Helper;

public class SkinSwiper : MonoBehaviour
{
    [Space(7)]
    [SerializeField] private Sprite DefaultSprite;
    [SerializeField] private Sprite ChoosenSprite;

    [Space(7)]
    [SerializeField] private SkinInfo[] SkinsInfo;
    private int skinSInCenter = 0;

    [Space(7)]
    [SerializeField] private RectTransform Skins;
    [SerializeField] private RectTransform StartPoint;
    [SerializeField] private RectTransform EndPoint;

    private float dragBeginMousePosX;
    private float shiftTargetValue;
    [SerializeField] private float dragMinDistance = 70f;
    [SerializeField] private float shiftStep = 0.33f;

    // Use this for initialization

    void Start()
    {
        OnClick_MoveWithButton(SkinShopManager.GetActiveSkinIndex());

        StartCoroutine("SkinsShifting");
    }

    public void OnClick_MoveWithButton(int i)
    {
        ChangeShiftTargetValue(i);

        // The highlight sprite moves only for bought skins. Unbought skins are scrolled to but not
        // highlighted.
        if (SkinShopManager.GetSkin(i).Bought)
        {
            for (int j = 0; j < SkinsInfo.Length; j++)
            {
                SkinsInfo[j].MainBtn.gameObject.GetComponent<Image>().sprite = DefaultSprite;
            }

            SkinsInfo[i].MainBtn.gameObject.GetComponent<Image>().sprite = ChoosenSprite;
        }
    }

    public void OnDrag_Begin()
    {
        dragBeginMousePosX = Input.mousePosition.x;
    }

    /// <summary>
    /// A drag counts only when it is longer than dragMinDistance. For example, starting at x 500
    /// and ending at x 400 gives 100, which is over 70, so the row moves forward by one step. A
    /// leftward drag moves forward and a rightward drag moves back, with the centre index clamped
    /// to the array bounds.
    /// </summary>
    public void OnDrag_End()
    {
        if (Input.mousePosition.x < dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(shiftStep);

                skinSInCenter = Mathf.Clamp(skinSInCenter + 1, 0, SkinsInfo.Length - 1);
                ChangePartnerAnimatorState();
            }
        }
        else if (Input.mousePosition.x > dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(-shiftStep);

                skinSInCenter = Mathf.Clamp(skinSInCenter - 1, 0, SkinsInfo.Length - 1);
                ChangePartnerAnimatorState();
            }
        }
    }

    /// <summary>
    /// Adds shiftStep once per index and then clamps. With 0.33, index 2 gives 0.66, and index 4
    /// gives 1.32, clamped to 1. skinSInCenter takes the index itself, without clamping.
    /// </summary>
    void ChangeShiftTargetValue(int skin)
    {
        float value = 0;

        for (int i = 0; i < skin; i++)
        {
            value += shiftStep;
        }
        shiftTargetValue = Mathf.Clamp(value, 0f, 1f);

        skinSInCenter = skin;

        ChangePartnerAnimatorState();
    }

    void ChangeShiftTargetValue(float step)
    {
        shiftTargetValue = Mathf.Clamp(shiftTargetValue + step, 0f, 1f);
    }


    IEnumerator SkinsShifting()
    {
        float speed = 3f;

        while (true)
        {
            Vector3 TargetPoint = Vector3.Lerp(StartPoint.position, EndPoint.position, shiftTargetValue);

            // Each frame closes speed × deltaTime of the remaining distance, for example about
            // 0.05 at 60 fps, so the motion eases out.
            Skins.position = Vector3.Lerp(Skins.position, TargetPoint, speed * Time.deltaTime);


            yield return null;
        }
    }

    /// <summary>
    /// Every animator is reset to the default state first, so only the centred skin ends up in the
    /// chosen state.
    /// </summary>
    void ChangePartnerAnimatorState()
    {
        foreach(SkinInfo skin in SkinsInfo)
        {
            skin._Animator.SetBool("EmptyToChoosen", false);
            skin._Animator.SetBool("ChoosenToDefault", true);
        }

        SkinsInfo[skinSInCenter]._Animator.SetBool("EmptyToChoosen", true);
        SkinsInfo[skinSInCenter]._Animator.SetBool("ChoosenToDefault", false);
    }
}

namespace SkinShopManager_Helper
{
    [System.Serializable]
    public class SkinInfo
    {
        public Animator _Animator;
        public Button MainBtn;
    }
}
