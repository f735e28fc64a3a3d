/*
 * Shows the current money on a text label; Invalidate refreshes it for any caller and does nothing
 * until an instance has woken.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMoney : MonoBehaviour
{
    public static UIMoney instance;

    [SerializeField] private Text Money;

    void Awake()
    {
        instance = this;

        Invalidate();
    }

    public static void Invalidate()
    {
        if (instance != null)
        {
            instance.Money.text = CharacterResources.GetMoney().ToString();
        }
    }
}
