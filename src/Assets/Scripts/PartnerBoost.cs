/*
 * Holds the partner the player has chosen and turns that partner's boost effect on or off. Awake
 * reads the choice from PlayerPrefs. Start publishes the instance and hides the partner boost
 * buttons when no boost applies, and CheckForPartnerAlive hides or shows them as partners are
 * destroyed. Boosts calls the three UseBoost methods after flipping isActivated. Each method reads
 * that flag to choose between applying and undoing its effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartnerBoost : MonoBehaviour
{
    public static PartnerBoost instance;
    public enum Partners
    {
        Czukini = 0,
        Cherry = 1,
        Pepper = 2,
        Broccly = 3,
    }
    [SerializeField]
    private Button[] PartnerBoostButton;
    /// <summary>
    /// Static, so it outlives this object. Awake replaces the initial value with the saved choice,
    /// which defaults to 0 (Czukini).
    /// </summary>
    public static Partners CurrentType = Partners.Broccly;
    public static int DestroyedPartnersCount = 0;
    private void Awake()
    {
        CurrentType = (Partners)PlayerPrefs.GetInt(PartnerShopManager.Partner_Current_SaveKey, 0);
    }
    /// <summary>
    /// The instance is set here, not in Awake, so the static methods do nothing until Start has
    /// run.
    /// </summary>
    private void Start()
    {
        instance = this;
        if (CurrentType == Partners.Czukini || (TerrainMatrix.instance.GetPositionFromLevelStruct(2).Length) == 0)
        {
            for (int i = 0; i < instance.PartnerBoostButton.Length; i++)
            {
                instance.PartnerBoostButton[i].gameObject.SetActive(false);
            }
        }
    }
    public static void CheckForPartnerAlive()
    {
        if (instance != null)
        {
            // When the destroyed count equals the number of Partner instances (0 and 0 included),
            // all buttons are hidden.
            if (DestroyedPartnersCount == Partner.instances.Count)
            {
                for (int i = 0; i < instance.PartnerBoostButton.Length; i++)
                {
                    instance.PartnerBoostButton[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < instance.PartnerBoostButton.Length; i++)
                {
                    // Only button CurrentType - 1 is shown, e.g. Pepper (2) shows button 1.
                    // Czukini gives -1 and shows none.
                    instance.PartnerBoostButton[i].gameObject.SetActive(i == ((int)CurrentType - 1) ? true : false);
                }
            }
        }
    }

    public static void UseBoostStrawberry()
    {
        if (instance != null)
        {
            // Switching on stuns every Enemy and StrongEnemy, and switching off lifts the stun.
            // StunAnim runs after each change.
            if (Boosts.instance.isActivated)
            {
                foreach (var enemy in Enemy.instances)
                {
                    enemy.instance.Stun = true;
                    enemy.instance.StunAnim();
                }
                foreach (var enemy in StrongEnemy.instances)
                {
                    enemy.instance.Stun = true;
                    enemy.instance.StunAnim();
                }
            }
            else
            {
                foreach (var enemy in Enemy.instances)
                {
                    enemy.instance.Stun = false;
                    enemy.instance.StunAnim();
                }
                foreach (var enemy in StrongEnemy.instances)
                {
                    enemy.instance.Stun = false;
                    enemy.instance.StunAnim();
                }
            }
        }
    }

    public static void UseBoostPepper()
    {
        if (instance != null)
        {
            // Switching on turns destroy-by-boost mode on and normal moves off. Switching off
            // reverses both.
            if (Boosts.instance.isActivated)
            {
                SwipeManager.ActivateDestroyByBoost(true);
                SwipeManager.SetMoveAvailable(false);
            }
            else
            {
                SwipeManager.ActivateDestroyByBoost(false);
                SwipeManager.SetMoveAvailable(true);
            }
        }
    }

    public static void UseBoostBroccly()
    {
        if (instance != null)
        {
            // Switching on turns move-by-boost mode on and normal moves off. Switching off
            // reverses both.
            if (Boosts.instance.isActivated)
            {
                SwipeManager.ActivateMoveByBoost(true);
                SwipeManager.SetMoveAvailable(false);
            }
            else
            {
                SwipeManager.ActivateMoveByBoost(false);
                SwipeManager.SetMoveAvailable(true);
            }
        }
    }

    /// <summary>
    /// Resets the static counter so the next scene starts counting from zero.
    /// </summary>
    private void OnDestroy()
    {
        DestroyedPartnersCount = 0;
    }
}
