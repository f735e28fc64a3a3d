// The Game scene.
using UnityEngine;

public static class GameScene
{
    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
    }
}
