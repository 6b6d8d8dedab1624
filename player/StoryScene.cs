/*
 * Builds the Story scene: a hidden message group holding a label with a TweenAlpha and a hidden
 * next button that sends NextMessage to the StoryMgr object, a disabled PreLoading that leads to
 * Intro, and a StoryMgr wired to them with ten empty dialog slots.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The Story scene: ten lines, each after a tap on next, then Intro.
/// </summary>
public static class StoryScene
{
    public static void Build()
    {
        Sounds(11);
        GameObject storyMgr = Obj("StoryMgr");
        GameObject messageGroup = Obj("MessageGroup", null, false);
        UILabel dialog = Label("Label_DialogText", messageGroup);
        dialog.gameObject.Add<TweenAlpha>();
        GameObject next = Button("Bn_DialogNext", messageGroup, storyMgr, "NextMessage");
        next.SetActive(false);
        GameObject preLoading = PreLoading("PreLoading", "Intro").gameObject;

        storyMgr.Add<StoryMgr>(s =>
        {
            s._dialogCount = 10;
            s._dialogText = new string[10];
            s._messageGroup = messageGroup;
            s._dialogNextBn = next;
            s._labelDialogText = dialog;
            s._preLoading = preLoading;
        });
    }
}
