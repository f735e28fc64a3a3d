using UnityEngine;

public class UIShopItem : MonoBehaviour
{
	public int CurrentItem;

    public void Open()
    {
        if (SkinShopManager.GetSkin(CurrentItem).Bought) //Если скин уже куплен
        {
            if (!SkinShopManager.GetSkin(CurrentItem).Active) //Если не выбран в кач-ве активного
                SkinShopManager.instance.ChooseSkin(CurrentItem);
        }
        else //Если скин не куплен. Не бесплатный
            if(CurrentItem != 9) //Last Item For IAP
        {
            if (CharacterResources.GetMoney() >= SkinShopManager.GetSkin(CurrentItem).Cost)
            {
                SkinShopManager.instance.WindowBuy.SetCurrentItem(CurrentItem);
                SkinShopManager.instance.WindowBuy.OpenWindow();
            }
            else
                SkinShopManager.instance.WindowAdsMoney.OpenWindow();
        }
        else
        {
                FindObjectOfType<PurchaseProcess>().onClick_BuyItem(5);
        }
    }
}
