using UnityEngine;
using static SceneKit;

public static partial class IntroScene
{
    static void BuildExtras()
    {
    }
}
