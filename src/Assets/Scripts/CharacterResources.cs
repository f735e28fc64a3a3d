/*
 * Holds the player's money and energy in static fields and mirrors them to PlayerPrefs. Every
 * mutator saves, then refreshes the money or energy displays, and energy changes also update
 * EnergyUI and MapManager. LoadMoneyState and LoadEnergyState must run before the getters return
 * stored values, since the fields start at 0 money and full energy.
 */
using UnityEngine;

public class CharacterResources : MonoBehaviour
{
    #region Money
    private static int _Money = 0;
    
    public static void SetMoney(int Money)
    {
        // Negative amounts are ignored, but the UI is still refreshed.
        if (Money >= 0)
        {
            PlayerPrefs.SetInt("CharacterResources._Money", Money);
            _Money = Money;
        }
        UIMoney.Invalidate();
        SaveMoneyState();
        MoneyAndEnergyUI.ValidateMoney();
    }
    public static int GetMoney()
    {
        return _Money;
    }
    public static void DecMoney(int Money) //Отнимает у пользователя деньги.
    {
        // If the balance is smaller than the cost, nothing is deducted and no error is reported.
        // For example, a balance of 30 with a cost of 50 stays 30.
        if (_Money >= Money)
        {
            _Money -= Money;
        }

        UIMoney.Invalidate();
        SaveMoneyState();
        MoneyAndEnergyUI.ValidateMoney();
    }
    public static void AddMoney(int Money) //Прибавляет у пользователя деньги.
    {
        if (Money >= 0)
        {
            _Money += Money;
        }
        UIMoney.Invalidate();
        SaveMoneyState();
        MoneyAndEnergyUI.ValidateMoney();
    }
    #endregion

    #region Energy
    public static int MaxEnergy = 10;
    /// <summary>
    /// Initialized from MaxEnergy when the type loads, so changing MaxEnergy afterwards does not
    /// change this value.
    /// </summary>
    private static int _Energy = MaxEnergy;

   public static bool EndlessMode = false;
    public static int CoinCost = 50;
    /// <summary>
    /// Fills energy and turns on endless mode, which DecEnergy checks so energy stops dropping.
    /// </summary>
    public static void SetEndless()
    {
        _Energy = MaxEnergy;
        EndlessMode = true;
        Energy.ResetTimer();
        SaveEnergyState();
        EnergyUI.CheckEnergyState();
        MapManager.CheckStartActivity();
        MoneyAndEnergyUI.ValidateEnergy();
    }
    public static void SetEnergy(int energy)
    {
        // Values outside 0..MaxEnergy are ignored.
        if(energy <= MaxEnergy && energy >= 0)
        {
            _Energy = energy;
        }
        SaveEnergyState();
        EnergyUI.CheckEnergyState();
        MapManager.CheckStartActivity();
        MoneyAndEnergyUI.ValidateEnergy();
    }
    public static int GetEnergy()
    {
        return _Energy;
    }
    public static void DecEnergy(int energy)
    {
        // Clamped at zero. For example, 3 minus 5 gives 0.
        if (!EndlessMode)
        {
            _Energy -= energy;
            if (_Energy <= 0)
            {
                _Energy = 0;
            }
        }
        SaveEnergyState();
        EnergyUI.CheckEnergyState();
        MapManager.CheckStartActivity();
        MoneyAndEnergyUI.ValidateEnergy();
    }
    public static void AddEnergy(int energy)
    {
        _Energy += energy;
        // Clamped at the maximum. For example, 8 plus 5 with MaxEnergy 10 gives 10.
        if(_Energy >= MaxEnergy)
        {
            _Energy = MaxEnergy;
        }
        SaveEnergyState();
        EnergyUI.CheckEnergyState();
        MapManager.CheckStartActivity();
        MoneyAndEnergyUI.ValidateEnergy();
    }
    #endregion
    public static void LoadEnergyState()
    {
        _Energy = PlayerPrefs.GetInt("CharacterResources._Energy", MaxEnergy);
        // Stored as 0 or 1 because PlayerPrefs has no bool type.
        EndlessMode = PlayerPrefs.GetInt("CharacterResources.EndlessMode", 0) == 0? false : true;
        MoneyAndEnergyUI.ValidateEnergy();
    }
    public static void SaveEnergyState()
    {
        PlayerPrefs.SetInt("CharacterResources._Energy", _Energy);
        PlayerPrefs.SetInt("CharacterResources.EndlessMode", EndlessMode ? 1 : 0);
    }

    public static void LoadMoneyState()
    {
        _Money = PlayerPrefs.GetInt("CharacterResources._Money", 0);
        MoneyAndEnergyUI.ValidateMoney();
    }
    public static void SaveMoneyState()
    {
        PlayerPrefs.SetInt("CharacterResources._Money", _Money);
    }
    public static void SaveAllState()
    {
        SaveMoneyState();
        SaveEnergyState();
    }
}
