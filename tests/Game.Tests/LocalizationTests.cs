using Xunit;

public class LocalizationTests
{
    [Fact]
    public void TheDeviceLanguagePicksRussianOrEnglish()
    {
        using (Session game = new Session("ru_RU.UTF-8"))
        {
            string screen = game.Show();
            Assert.Contains("Play/Label: text \"СТАРТ\"", screen);
            Assert.Contains("Logo: image Logo.RU", screen);
        }
        // Any locale other than Russian is expected to get the English label and the English logo.
        using (Session game = new Session("de_DE.UTF-8"))
        {
            string screen = game.Show();
            Assert.Contains("Play/Label: text \"START\"", screen);
            Assert.Contains("Logo: image Logo.EN", screen);
        }
    }
}
