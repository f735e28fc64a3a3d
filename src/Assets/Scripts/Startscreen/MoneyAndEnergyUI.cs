/*
 * A singleton that writes the current money and energy into text labels. Other code can call the
 * static Validate methods after a change, and they do nothing without an instance. In endless mode
 * the energy label shows "--".
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyAndEnergyUI : MonoBehaviour
{
    public static MoneyAndEnergyUI instance;

    [SerializeField] private Text Money;
    [SerializeField] private Text Energy;

    void Awake()
    {
        // Each Awake replaces the instance, so the latest one wins.
        instance = this;

        ValidateEnergy();
        ValidateMoney();
    }

    public static void ValidateEnergy()
    {
        if (instance != null)
        {
            instance.Energy.text = CharacterResources.GetEnergy().ToString();

            if (CharacterResources.EndlessMode)
            {
                instance.Energy.text = "--";
            }
        }
    }

    public static void ValidateMoney()
    {
        if (instance != null)
        {
            instance.Money.text = CharacterResources.GetMoney().ToString();
        }
    }
}
