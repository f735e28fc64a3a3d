/*
 * Pauses the game while shown and resumes it when hidden. Yes calls GameSystem.Back. Restart
 * spends one energy and reloads the game scene, or opens the energy window at zero energy.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitWindow : Window
{
    [SerializeField]
    private Button RepeatButton;

    public void Restart()
    {
        if (CharacterResources.GetEnergy() == 0)
        {
            GameSystem.instance.GetEnergyWindow().OpenWindow();
        }
        else
        {
            CharacterResources.DecEnergy(1);

            Energy.AddRemainTime();

            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
        }
    }

    public override void Yes()
    {
        base.Yes();
        GameSystem.instance.Back();
    }

    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }
}
