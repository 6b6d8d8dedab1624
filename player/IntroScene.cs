using UnityEngine;
using static SceneKit;

/// <summary>
/// The Intro scene: the lobby. BuildExtras (IntroScene.Extras.cs) adds the mailbox, mini game,
/// lesson, options, word-audio download, leaderboards, back key and scene helpers.
/// </summary>
public static partial class IntroScene
{
    public static void Build()
    {
        BuildExtras();
    }
}
