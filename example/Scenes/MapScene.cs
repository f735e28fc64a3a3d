// The Map scene.
using UnityEngine;

public static class MapScene
{
    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
    }
}
