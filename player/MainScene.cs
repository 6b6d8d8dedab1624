/*
 * Builds the battle scene. The shared managers and preloaders come first. The SystemMgr object is
 * created early so buttons, the answer timer and panels can aim messages at it, but its component
 * is added last, once every object it finds by name exists. Effects, boxes and models are grouped
 * in ObjectLinks where a slot's index gives its meaning. Panels are filled at the origin and then
 * parked at x -1500, and the pause buttons spring the pause panel in and out from there.
 */
using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The Main scene: the battle. SystemMgr finds its labels, gauges, answer buttons, links and
/// panels by name; the singletons come first, as its Awake reads them.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The parking spot, to the left at x -1500.
    /// </summary>
    static readonly Vector3 Away = new Vector3(-1500, 0, 0);

    public static void Build()
    {
        Obj("HeroStateMgr").Add<HeroStateMgr>();
        Obj("SystemStateMgr").Add<SystemStateMgr>();
        Obj("WordDataLoad").Add<WordDataLoad>(w => { w._wordXmlData = Text("WordData.xml"); w._lastTextIdNum = Player.LastWordId; });
        Sounds(11);
        Obj("DailyAchieveMgr").Add<DailyAchieveMgr>();
        PreLoading("PreLoading_Main", "Main");
        PreLoading("PreLoading_Intro", "Intro");

        GameObject system = Obj("SystemMgr");
        system.Add<AudioSource>();
        foreach (string name in new[] { "Label_Score", "Label_Judgment", "Label_Question", "Label_PronunciationWord", "Label_AbilityInfo", "Label_Top_HeroInfo", "Label_Top_MonsterInfo" })
            Label(name);
        Sprite("HeroPic");
        Obj("VoiceAudio").Add<AudioSource>();
        GameObject warning = Obj("WarningMessage");
        Label("LabelWarningMessage", warning);
        // The warning box waits at (1500, 310).
        warning.transform.localPosition = new Vector3(1500, 310, 0);

        UISprite timer = Sprite("Gauge_AnswerTimer");
        // The answer timer runs for 4 s, shading its gauge through green, yellow and red, and
        // sends TimeOver to SystemMgr.
        timer.gameObject.Add<Timer_SendMessage>(t =>
        {
            t._setTime = 4;
            t._timerGauge = timer;
            t._gaugeColor = new[] { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0, 0) };
            t._sendMessageTarget = system;
            t._message = "TimeOver";
        });
        for (int i = 0; i < 4; i++)
        {
            // Each answer button sends SelectBnIdGet with its index as a string, plus GetAnswer
            // through BN_SendMessageWithInt; its Stroke and Signal children start hidden.
            GameObject bn = Button("Bn_Ex" + i, null, system, "SelectBnIdGet", i.ToString());
            bn.Add<BN_SendMessageWithInt>(b => { b._sendMessageTarget = system; b._message = "GetAnswer"; });
            bn.Add<ObjectLink>(l => l._object = new[] { Obj("Stroke", bn, false), Obj("Signal", bn, false) });
            Label("Label_Ex" + i, bn);
            // A two-by-two grid: 0 at (-160, -220), 1 at (160, -220), 2 at (-160, -340), 3 at
            // (160, -340).
            bn.transform.localPosition = new Vector3(i % 2 == 0 ? -160 : 160, i < 2 ? -220 : -340, 0);
        }
        Sprite("Gauge_HpHero").gameObject.Add<UiGauge>();
        Sprite("Gauge_HpMonster").gameObject.Add<UiGauge>();

        // Effects by slot: damage left, damage right, clear, game over, critical, critical damage,
        // shield, rebirth; the damage slots carry labels.
        GameObject fx = Obj("FxObjLink");
        string[] effects = { "Fx_DamageCountL", "Fx_DamageCountR", "Fx_Clear", "Fx_GameOver", "Fx_Critical", "Fx_CriDamageCountR", "Fx_DamageCountShield", "Fx_Rebirth" };
        // Slots 0, 1 and 5 are labels and the rest are plain objects, all inactive under
        // FxObjLink.
        fx.Add<ObjectLink>(l => l._object = effects.Select((n, i) => i == 0 || i == 1 || i == 5 ? Label(n, fx, false).gameObject : Obj(n, fx, false)).ToArray());
        // The strike effects hide themselves again, so the next strike shows them anew.
        foreach (int i in new[] { 0, 1, 4, 5, 6, 7 })
            fx.GetComponent<ObjectLink>()._object[i].Add<AutoDisable>(a => a._delayTime = 1f);
        // The hero and monster boxes appear when the battle starts.
        GameObject boxes = Obj("AnimatorLink");
        boxes.Add<ObjectLink>(l => l._object = new[] { Animated("HeroBox", boxes), Animated("MonsterBox", boxes) });
        Models("HeroObjLink", "HeroModel_", 9);
        Models("MonsterObjLink", "MonsterModel_", 6);
        GameObject ect = Obj("EctObjectLink");
        ect.Add<ObjectLink>(l => l._object = new[] { Obj("MonsterGrave", ect, false) });

        BuildPanels(system);
        GameObject rate = Obj("RatePopupMgr");
        GameObject ratePanel = Panel("Panel_RatePopup");
        Button("Bn_Rate", ratePanel, rate, "OpenRatingPage");
        Button("Bn_NoThanks", ratePanel, rate, "NoThanks");
        rate.Add<RatePopupMgr>(r => r.panelRatePopup = ratePanel);
        // The rate panel is parked only after its buttons are made.
        ratePanel.transform.localPosition = Away;
        Obj("AdsGetGold").Add<AdsMgr>();

        // Added last so its Awake finds every named object and the ObjectLink set up in
        // BuildPanels.
        system.Add<SystemMgr>();
    }

    static void BuildPanels(GameObject system)
    {
        // The result panel springs in to its preset target, the origin.
        GameObject result = Panel("Panel_Result");
        foreach (string name in new[] { "Label_Win", "Label_FxNewRecord", "Label_GoldReward", "Label_RubyReward", "Label_LvUpInfo", "Label_QuestionResult", "Label_QuestionResultInfinity" })
            Label(name, result);
        // The title's three lines are separated by newlines.
        Label("Label_QuestionResultTitle", result).text = "Question\nCorrect\nAccuracy";
        // The stars of the result are SystemMgr's own ObjectLink.
        system.Add<ObjectLink>(l => l._object = Enumerable.Range(0, 3).Select(i => Obj("Star_" + i, result, false)).ToArray());
        Obj("Result_Win", result);
        Obj("Result_Lose", result);
        // The win and endless button groups are made inline as the buttons' parents.
        Button("Bn_GoNext", Obj("BnGroup_Win", result), system, "GoNextScene");
        Button("Bn_SeeAdsGoldDouble", Obj("BnGroup_Infinity", result), system, "CallSeeAdsAndDoubleGold");
        Button("Bn_Retry", result, system, "GoRetryScene");
        Button("Bn_GoIntro", result, system, "GoIntroScene");

        GameObject continuePanel = Panel("Panel_PreResult");
        Label("Label_RubyCount", continuePanel);
        Button("Bn_RubyContinue", continuePanel, system, "SpendRubyAndRebirth");
        Button("Bn_AdsContinue", continuePanel, system, "CallSeeAdsAndRebirth");
        Button("Bn_GiveUp", continuePanel, system, "GiveUpGame");

        GameObject next = Panel("Panel_NextStageInfo");
        for (int i = 0; i < 5; i++)
        {
            // A copy per pass, so each lambda keeps its own index, 0 to 4.
            int index = i;
            Obj("WordStats_" + i, next).Add<WordStats>(w => w._indexNum = index);
        }
        BookmarkPopup(next);
        Label("Label_QuestWordJp", next);
        Label("Label_QuestWordKr", next);
        Button("Bn_StartNext", next, system, "StartNextScene");

        GameObject pause = Panel("Panel_Pause");
        // The pause button sends GamePause and springs the panel to the origin; its close button
        // sends GameReGo and springs it back to x -1500.
        Button("Bn_Pause", null, system, "GamePause").Add<BN_SpringPosition>(b => { b._moveTarget = pause; b._moveTargetPosition = Vector3.zero; });
        Button("Bn_PanelPause_Close", pause, system, "GameReGo").Add<BN_SpringPosition>(b => { b._moveTarget = pause; b._moveTargetPosition = Away; });
        Button("Bn_PauseGoIntro", pause, system, "GoIntroScene");
        Button("Bn_Quit", pause, system, "GameQuit");
        // Parked after all their children exist.
        foreach (GameObject panel in new[] { result, continuePanel, next, pause })
            panel.transform.localPosition = Away;
    }

    /// <summary>A panel with its spring still; it is parked off screen at x -1500 once filled.</summary>
    static GameObject Panel(string name)
    {
        GameObject panel = Obj(name);
        panel.Add<SpringPosition>(s => s.enabled = false);
        return panel;
    }

    /// <summary>An inactive box with an Animator.</summary>
    static GameObject Animated(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent, false);
        go.Add<Animator>();
        return go;
    }

    /// <summary>An ObjectLink of model prefabs that SystemMgr copies into the boxes.</summary>
    static void Models(string link, string prefix, int count)
    {
        // Models("MonsterObjLink", "MonsterModel_", 6) links MonsterModel_0 to MonsterModel_5,
        // each given an Animator.
        Obj(link).Add<ObjectLink>(l => l._object = Enumerable.Range(0, count).Select(i => Prefab(prefix + i).Add<Animator>().gameObject).ToArray());
    }
}
