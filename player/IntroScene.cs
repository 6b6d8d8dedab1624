using UnityEngine;
using static SceneKit;

/// <summary>
/// The Intro scene: the lobby.
/// </summary>
public static partial class IntroScene
{
    public static void Build()
    {
    }
}
