/*
 * A coroutine started in Awake plays attention animations on the start-screen buttons every Delay
 * seconds. The partner shop animation plays only when PartnerShopBlockButton.Open is 1, and the
 * daily reward animation only when a reward can be grabbed. PlayAnimation maps indices 0–4 to an
 * animator and state name, skips null animators and ignores other indices. StartscreenManager also
 * calls it on button clicks.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour
{
    [SerializeField] private Animator MoreGames, SkinShop, PartnerShop, ADS, DailyRewardAnimator;
    public float Delay = 5f;

    void Awake()
    {
        StartCoroutine(StartRandomAnimation());
    }

    IEnumerator StartRandomAnimation()
    { 
        while (true)
        {
            yield return new WaitForSeconds(Delay);

            PlayAnimation(0); //ADS animation, check null inside PlayAnimation
            PlayAnimation(1);
            PlayAnimation(2);
            if (PartnerShopBlockButton.Open == 1)
            {
                PlayAnimation(3);
            }
            PlayAnimation(4);
        }
    }

    public void PlayAnimation(int Index)
    {
        switch (Index)
        {
            case 0:
                if (ADS != null)
                    ADS.Play("ADS");
                break;
            case 1:
                if (MoreGames != null)
                    MoreGames.Play("More Games");
                break;
            case 2:
                if (SkinShop != null)
                    SkinShop.Play("Skin Shop");
                break;
            case 3:
                if (PartnerShop != null)
                    PartnerShop.Play("Partner Shop");
                break;
            case 4:
                if (DailyRewardAnimator != null && DailyReward.CanGrabReward)
                    DailyRewardAnimator.Play("DailyRewardAnimation");
                break;
            default:
                break;
        }
    }
}
