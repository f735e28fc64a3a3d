// The PartnerShop scene.
using UnityEngine;

public static class PartnerShopScene
{
    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
    }
}
