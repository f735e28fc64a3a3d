// The SkinShop scene.
using UnityEngine;

public static class SkinShopScene
{
    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
    }
}
