/// <summary>
/// Stores the index given to SetCurrentItem; Yes closes the window and then asks SkinShopManager to
/// buy that skin.
/// </summary>
public class BuyWindow : Window
{
    private int CurrentItem;

    public override void Yes()
    {
        base.Yes();
        CloseWindow();

        SkinShopManager.instance.BuySkin(CurrentItem);
    }

    public override void No()
    {
        base.No();
    }

    public void SetCurrentItem(int Index)
    {
        CurrentItem = Index;
    }
}
