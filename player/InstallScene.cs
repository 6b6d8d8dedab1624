using UnityEngine;
using static SceneKit;

/// <summary>
/// The Install scene: first data or the data-version check, then Story or Intro.
/// </summary>
public static class InstallScene
{
    public static void Build()
    {
        GameObject loadData = Obj("LoadDataFromWebB");
        loadData.Add<LoadDataFromWebB>(l => l.enabled = false);

        Obj("InstallMgr").Add<InstallMgr>(m =>
        {
            m._labelLoadingInfo = Label("Label_LoadingInfo");
            m._loadDataFromWebB = loadData;
            m._defaultWordDataTxt = Text("WordData.xml");
        });

        PreLoading("PreLoading_Intro", "Intro");
        PreLoading("PreLoading_Story", "Story");
    }
}
