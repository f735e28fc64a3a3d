/*
 * Covers the coin and energy balances through the static resource store and the money and energy
 * labels. Each test starts a new Session, changes the balances, checks the printed UI or the
 * getters, then restarts on the same saved data to check that the values were kept.
 */
using Xunit;

public class ResourcesTests
{
    [Fact]
    public void CoinsAreAddedSpentOnlyWhenThereAreEnoughAndKeptAcrossARestart()
    {
        using (Session game = new Session())
        {
            // The daily reward gives the first 25 coins.
            game.Run("click OnClick_GrabReward");
            Assert.Contains("MoneyAndEnergyUI/Money: text \"25\"", game.Show());
            // 30 is more than the 25 held, so the next assertion expects the balance to stay at
            // 25.
            CharacterResources.DecMoney(30);
            Assert.Equal(25, CharacterResources.GetMoney());
            CharacterResources.DecMoney(10);
            // 25 - 10 = 15, and the negative add must leave it at 15.
            CharacterResources.AddMoney(-5);
            Assert.Contains("MoneyAndEnergyUI/Money: text \"15\"", game.Show());
            game.Restart();
            Assert.Contains("MoneyAndEnergyUI/Money: text \"15\"", game.Show());
        }
    }

    [Fact]
    public void EnergyStaysBetweenZeroAndTheMaximumAndIsKeptAcrossARestart()
    {
        using (Session game = new Session())
        {
            CharacterResources.AddEnergy(5);
            Assert.Equal(CharacterResources.MaxEnergy, CharacterResources.GetEnergy());
            // A spend of 12 from full must end at 0 and not go below it.
            CharacterResources.DecEnergy(12);
            Assert.Contains("MoneyAndEnergyUI/Energy: text \"0\"", game.Show());
            CharacterResources.AddEnergy(3);
            game.Restart();
            Assert.Contains("MoneyAndEnergyUI/Energy: text \"3\"", game.Show());
        }
    }

    [Fact]
    public void EndlessModeFillsEnergyAndSpendsNone()
    {
        using (Session game = new Session())
        {
            CharacterResources.DecEnergy(4);
            // In endless mode energy goes back to full and the following spend takes nothing, so
            // the restart shows "--" instead of a number.
            CharacterResources.SetEndless();
            CharacterResources.DecEnergy(4);
            Assert.Equal(CharacterResources.MaxEnergy, CharacterResources.GetEnergy());
            game.Restart();
            Assert.Contains("MoneyAndEnergyUI/Energy: text \"--\"", game.Show());
        }
    }
}
