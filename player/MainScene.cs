using UnityEngine;
using static SceneKit;

/// <summary>
/// The Main scene: the battle.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
    }
}
