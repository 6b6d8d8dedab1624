/*
 * Builds the lobby: the shared managers first, then the lobby labels and IntroMgr, the stage map,
 * the hero list and daily achievements, and finally BackKeyMgr and the extras. The order matters
 * because the static fields below are filled as it goes. BuildLobby sets _introMgr before
 * BuildStageMap aims its start button at it, and BuildStageMap sets _panelStageInfo before
 * StageButton copies it into each template. BuildHeroes sets the hero panel and popups before
 * BuildExtras attaches their openers and closers. Templates such as stage buttons and hero slots
 * are made inactive and handed to their managers.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The Intro scene: the lobby. BuildExtras (IntroScene.Extras.cs) adds the mailbox, mini game,
/// lesson, options, word-audio download, leaderboards, back key and scene helpers.
/// </summary>
public static partial class IntroScene
{
    // Objects of this part that BuildExtras points its buttons at (set before it runs; it also
    // finds BackKeyMgr, made here as the stage and hero buttons use it).
    static GameObject _introMgr, _panelStageInfo, _panelHeroList, _popupHeroBuy, _popupNewHeroGet;

    public static void Build()
    {
        Obj("HeroStateMgr").Add<HeroStateMgr>();
        Obj("SystemStateMgr").Add<SystemStateMgr>();
        // WordDataLoad gets the word XML and the last word id, 1004, the same bound Player uses
        // for clip registration.
        Obj("WordDataLoad").Add<WordDataLoad>(w => { w._wordXmlData = Text("WordData.xml"); w._lastTextIdNum = Player.LastWordId; });
        Obj("ApMgr").Add<ApMgr>();
        Sounds(11);
        PreLoading("PreLoading", "Main");
        BuildLobby();
        BuildStageMap();
        BuildHeroes();
        BuildDailyAchieve();
        // BackKeyMgr is made after the panels and before BuildExtras, which looks it up by name.
        Obj("BackKeyMgr").Add<BackKeyMgr>();
        BuildExtras();
    }

    static void BuildLobby()
    {
        foreach (string name in new[] { "Label_MyGold", "Label_MyRuby", "Label_HeroLv", "Label_HeroName", "Label_HeroSkill", "Label_HeroBuyCost", "LabelUserId" })
            Label(name);
        foreach (string name in new[] { "Gauge_Hp", "Gauge_ATK", "Gauge_DEF" })
            Sprite(name);
        Obj("HeroSlot");
        // Three message boxes are parked at x 1500, at heights 270, 270 and 220.
        MessageBox("WarningMessage", "LabelWarningMessage", 270);
        MessageBox("InfoMessage", "LabelInfoMessage", 270);
        MessageBox("InfoMessageLvUp", "LabelInfoLvUpMessage", 220);

        GameObject heroObjLink = Obj("HeroObjLink");
        // Nine hero model prefabs, each with an Animator, linked by index 0 to 8.
        GameObject[] models = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            models[i] = Prefab("HeroModel_" + i);
            models[i].Add<Animator>();
        }
        heroObjLink.Add<ObjectLink>(l => l._object = models);

        // Set here, before BuildStageMap and BuildExtras aim buttons at it.
        _introMgr = Obj("IntroMgr");
        _introMgr.Add<AudioSource>();
        _introMgr.Add<IntroMgr>();
        Button("Bn_PartRandomWord", null, _introMgr, "PartRandomWord");
        Button("Bn_AllRandomWord", null, _introMgr, "AllRandomWord");
    }

    /// <summary>A message box parked off screen at x 1500, as IntroMgr leaves it.</summary>
    static void MessageBox(string name, string label, float y)
    {
        GameObject box = Obj(name);
        Label(label, box);
        box.transform.localPosition = new Vector3(1500, y, 0);
    }

    static void BuildStageMap()
    {
        // The stage-info panel waits above the screen; a stage button springs it to the origin.
        _panelStageInfo = Obj("Panel_StageInfo");
        // The spring starts disabled with no target set here; the panel is moved up only after its
        // children exist.
        _panelStageInfo.Add<SpringPosition>(s => s.enabled = false);
        for (int i = 0; i < 5; i++)
        {
            // A copy per pass, since a for loop's variable is one shared variable; each lambda
            // keeps its own index, 0 to 4, even if it runs later.
            int index = i;
            Obj("WordStats_" + i, _panelStageInfo).Add<WordStats>(w => w._indexNum = index);
        }
        foreach (string name in new[] { "Label_QuestWordJp", "Label_QuestWordKr", "Label_QuestInfinite", "Label_QuestInfinite_Rule" })
            Label(name, _panelStageInfo);
        _panelStageInfo.Add<PopupInfo_Stage>();
        Button("Bn_StartStage", _panelStageInfo, _introMgr, "GoNextScene");
        // This close button springs the panel back to y 1500; BuildExtras later adds its back-key
        // message.
        Obj("Bn_Close_StageInfo", _panelStageInfo).Add<BN_SpringPosition>(b =>
        {
            b._moveTarget = _panelStageInfo;
            b._moveTargetPosition = new Vector3(0, 1500, 0);
        });
        BookmarkPopup(_panelStageInfo);
        // Parked last, so the children made above move with it.
        _panelStageInfo.transform.localPosition = new Vector3(0, 1500, 0);

        GameObject stageInfoMgr = Obj("StageInfoMgr");
        foreach (string g in new[] { "A", "B", "C", "D" })
            Label("LabelStageClearRate" + g);
        foreach (string g in new[] { "B", "C", "D", "E" })
            Obj("Icon_LockStage" + g);
        // i = 0, 1, 2 picks B, C, D: Box_StageLockB holds Bn_UnLockStageB, which sends UnLockStage
        // with 0, and so on.
        for (int i = 0; i < 3; i++)
        {
            GameObject box = Obj("Box_StageLock" + "BCD"[i]);
            Button("Bn_UnLockStage" + "BCD"[i], box, stageInfoMgr, "UnLockStage", i);
        }

        GameObject[] pages = new GameObject[4];
        GameObject[] templates = new GameObject[4];
        GameObject[] endless = new GameObject[4];
        // Each page A to D gets an inactive stage-button template and an endless-dungeon button;
        // the endless buttons sit on the root, not on the page, with their best-score label and a
        // hidden lock.
        for (int p = 0; p < 4; p++)
        {
            pages[p] = Obj("Panel_SelectStagePage" + "ABCD"[p]);
            templates[p] = StageButton("Bn_StageInfo" + "ABCD"[p], pages[p]);
            endless[p] = Obj("Bn_InfiniteDungeon" + "ABCD"[p]);
            endless[p].Add<UISprite>();
            UILabel score = Label("Label_BestScore", endless[p]);
            GameObject lockImg = Obj("Img_Lock", endless[p], false);
            endless[p].Add<BN_InfiniteDungeonInfo>(b => { b._panelStageInfo = _panelStageInfo; b._labelBestScore = score; b._imgLock = lockImg; });
        }
        // Fields and arrays are filled in page order, so index 0 is page A.
        stageInfoMgr.Add<StageInfoMgr>(s =>
        {
            s._panelSelectStagePageA = pages[0];
            s._panelSelectStagePageB = pages[1];
            s._panelSelectStagePageC = pages[2];
            s._panelSelectStagePageD = pages[3];
            s._bnstageInfoA = templates[0];
            s._bnstageInfoB = templates[1];
            s._bnstageInfoC = templates[2];
            s._bnstageInfoD = templates[3];
            s._infiniteDunBn = endless;
        });
    }

    /// <summary>The inactive stage-button template: its number, lock and three stars.</summary>
    static GameObject StageButton(string name, GameObject page)
    {
        // The template is inactive, with its lock and three stars hidden; _panelStageInfo must be
        // set before this is called.
        GameObject bn = Obj(name, page, false);
        bn.Add<UISprite>();
        UILabel number = Label("Label_StageNum", bn);
        GameObject lockImg = Obj("Img_Lock", bn, false);
        GameObject[] stars = new GameObject[3];
        for (int i = 0; i < 3; i++) stars[i] = Obj("Star_" + i, bn, false);
        bn.Add<BN_StageInfo>(b =>
        {
            b._panelStageInfo = _panelStageInfo;
            b._labelBnName = number;
            b._imgLock = lockImg;
            b._stageStar = stars;
        });
        return bn;
    }

    static void BuildHeroes()
    {
        // HeroListMgr is created first so the buy button can aim BuyHero at it before its
        // component is added.
        GameObject heroListMgr = Obj("HeroListMgr");
        _panelHeroList = Obj("Panel_HeroList");

        _popupHeroBuy = Obj("PopupHeroBuy", null, false);
        GameObject popupBox = Obj("PopupBox", _popupHeroBuy);
        UILabel name = Label("Label_BuyHeroName", popupBox);
        UILabel skill = Label("Label_BuyHeroSkill", popupBox);
        UISprite hp = Sprite("Gauge_BuyHeroHp", popupBox);
        UISprite atk = Sprite("Gauge_BuyHeroATK", popupBox);
        UISprite def = Sprite("Gauge_BuyHeroDEF", popupBox);
        GameObject buy = Button("Bn_BuyHero", popupBox, heroListMgr, "BuyHero");
        UILabel cost = Label("Label_BnHeroBuyCost", buy);

        // The slot template holds its own lock, picture, level and price, plus the shared buy
        // popup's name, skill, cost and gauges, so a slot fills that one popup.
        GameObject template = Obj("BnHeroSelect", _panelHeroList, false);
        template.Add<UISprite>();
        GameObject lockImg = Obj("Img_Lock", template, false);
        UISprite pic = Sprite("Sprite_HeroPic", template);
        UILabel lv = Label("Label_HeroSelectLv", template);
        UILabel price = Label("Label_HeroSelectBuyCost", template);
        template.Add<BN_HeroSelectInfo>(b =>
        {
            b._imgLock = lockImg;
            b._heroPic = pic;
            b._labelHeroLv = lv;
            b._labelHeroBuyCost = price;
            b._labelHeroName = name;
            b._labelHeroSkill = skill;
            b._labelBnHeroBuyCost = cost;
            b._gaugeHp = hp;
            b._gaugeAtk = atk;
            b._gaugeDef = def;
            b._popupHeroBuy = _popupHeroBuy;
            b._popupBox = popupBox;
        });

        _popupNewHeroGet = Obj("Popup_NewHeroGet", null, false);
        GameObject newPic = Sprite("Sprite_NewHeroPic", _popupNewHeroGet).gameObject;
        // Four level-up labels at the root, inactive, each disabling itself 2 s after being shown.
        GameObject[] fx = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            fx[i] = Label("Fx_LvUpLabel_" + i, null, false).gameObject;
            fx[i].Add<AutoDisable>(a => a._delayTime = 2f);
        }
        Button("Bn_HeroLevelUp", null, heroListMgr, "HeroLevelUp");
        heroListMgr.Add<HeroListMgr>(h =>
        {
            h._panelHeroList = _panelHeroList;
            h._bnHeroSelect = template;
            h._popupNewHeroGet = _popupNewHeroGet;
            h._popupNewHeroPic = newPic;
            h._fxLvUpLabel = fx;
        });
    }

    static void BuildDailyAchieve()
    {
        GameObject dailyAchieveMgr = Obj("DailyAchieveMgr");
        GameObject[] buttons = new GameObject[5];
        UILabel[] counts = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            // Button i sends GetAchieveReward with i (0 to 4) and holds count label i, so both
            // arrays line up by index.
            buttons[i] = Button("Bn_Achieve_" + i, null, dailyAchieveMgr, "GetAchieveReward", i);
            buttons[i].Add<UISprite>();
            counts[i] = Label("Label_AchieveCount_" + i, buttons[i]);
            Obj("Bn_Achieve_Bg_" + i, buttons[i]);
        }
        dailyAchieveMgr.Add<DailyAchieveMgr>(d => { d._dailyAchieveBn = buttons; d._dailyAchieveCountLabel = counts; });
    }
}
