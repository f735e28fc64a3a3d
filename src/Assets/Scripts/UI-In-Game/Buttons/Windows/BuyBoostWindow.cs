/*
 * OpenBuyBoostWindow casts the index to a boost type and opens the window; Yes charges that
 * boost's cost only if the money covers it, then adds one boost and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostWindow : Window
{
    private Boosts.BoostTypes Type;

    [SerializeField]
    private Button YesBtn;

    private void OnEnable()
    {
        YesBtn.interactable = true;
    }

    public void OpenBuyBoostWindow(int Index)
    {
        Type = (Boosts.BoostTypes)Index;

        OpenWindow();
    }

    public override void Yes()
    {
        base.Yes();

        if (CharacterResources.GetMoney() >= Boosts.instance.GetBoost(Type).Cost)
        {
            CharacterResources.DecMoney(Boosts.instance.GetBoost(Type).Cost);
            Boosts.instance.AddBoost(Type, 1);
            CloseWindow();

            // Disabling Yes after a purchase blocks a repeat buy until OnEnable makes it
            // interactable again on the next open.
            YesBtn.interactable = false;
        }
    }
}
