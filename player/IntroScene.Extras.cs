/*
 * Wires the lobby's other screens once the main lobby parts exist: BuildExtras first looks up
 * BackKeyMgr, then runs each builder, and they hang their buttons on that object or on the lobby
 * fields filled by IntroScene.cs (_introMgr, _panelHeroList and the two hero popups). Screens are
 * made at the origin, filled with children, then parked off to the right; popups are parked above.
 * Screen pairs an opener on the lobby with a closer on the panel, and each sends BackKeyMgr a
 * state message as it springs the panel, while Closer only hides a popup and clears its back-key
 * state.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The lobby's other jobs: mailbox, mini game, Hangul lesson, options, word-audio download,
/// leaderboards, the back key's screens and closers, and the scene helpers.
/// </summary>
public static partial class IntroScene
{
    // Screens wait off to the right, popups above; an opener springs them to the origin.
    static readonly Vector3 _side = new Vector3(1500, 0, 0), _up = new Vector3(0, 1500, 0);
    /// <summary>
    /// Null until BuildExtras finds it; Slide, Screen and Closer all read it, so they must run
    /// after that lookup.
    /// </summary>
    static GameObject _backKey;

    static void BuildExtras()
    {
        // Found by name rather than passed in, since Build creates BackKeyMgr just before calling
        // BuildExtras; GameObject.Find only sees active objects.
        _backKey = GameObject.Find("BackKeyMgr");
        BuildScreens();
        BuildMailbox();
        BuildMiniGame();
        BuildPreLesson();
        BuildOptions();
        BuildWordAudio();
        BuildLeaderboards();
        BuildHelpers();
    }

    /// <summary>Parks a panel off screen with a SpringPosition for its buttons (after its children
    /// are made, as a new child keeps its world position).</summary>
    static GameObject Park(GameObject panel, Vector3 at)
    {
        // The spring's target is the parked spot and it starts disabled, so the panel stays off
        // screen until a slide button gives it a new target.
        panel.transform.localPosition = at;
        panel.Add<SpringPosition>(s => { s.target = at; s.enabled = false; });
        return panel;
    }

    /// <summary>A button that springs a panel, tells BackKeyMgr and plays the click sound.</summary>
    static GameObject Slide(string name, GameObject parent, GameObject panel, Vector3 to, string backKeyMessage)
    {
        // The click reaches BackKeyMgr through Button, while BN_SpringPosition moves the panel to
        // the given spot: the origin to open, or the parked spot to close.
        GameObject bn = Button(name, parent, _backKey, backKeyMessage);
        bn.Add<BN_SpringPosition>(b => { b._moveTarget = panel; b._moveTargetPosition = to; });
        bn.Add<BN_SoundCall>();
        return bn;
    }

    /// <summary>A screen of BackKeyMgr: its opener on the lobby, its closer on the panel.</summary>
    static GameObject Screen(string state, GameObject panel, string closer = null)
    {
        // For Screen("Achieve", panel) the closer is Bn_Close_Achieve, a child of the panel that
        // springs it back to x 1500 and sends GameStateChangeMain; the opener is Bn_Achieve on the
        // lobby and sends GameStateChangeAchieve.
        GameObject close = Slide(closer ?? "Bn_Close_" + state, panel, panel, _side, "GameStateChangeMain");
        Slide("Bn_" + state, null, panel, Vector3.zero, "GameStateChange" + state);
        // Parking last carries the closer just made off screen along with the panel.
        Park(panel, _side);
        // The closer is returned so a caller such as BuildMiniGame can hand it to its manager.
        return close;
    }

    /// <summary>A close button that hides a popup and clears BackKeyMgr's flag for it.</summary>
    static void Closer(string name, GameObject popup, string backKeyMessage)
    {
        // No spring here: the popup is hidden outright, and the message lets BackKeyMgr drop the
        // popup's state, e.g. GameStateChangeHeroInfoOff for the buy popup.
        Button(name, popup, _backKey, backKeyMessage).Add<BN_ObjectHide>(b => b._targetObj = popup);
    }

    static void BuildScreens()
    {
        // The hero list comes from BuildHeroes, so that builder must have run; its closer is named
        // Bn_Close_HeroList, not Bn_Close_Hero.
        Screen("Hero", _panelHeroList, "Bn_Close_HeroList");
        Screen("Achieve", Obj("Panel_Achieve"));
        Screen("Shop", Obj("Panel_Shop"));
        // Pages A to D were made by BuildStageMap and are looked up by name, while page E is
        // created here; Find returns only active pages.
        foreach (char g in "ABCD")
            Screen("Dungeon" + g, GameObject.Find("Panel_SelectStagePage" + g));
        Screen("DungeonE", Obj("Panel_SelectStagePageE"));
        Closer("Bn_Close_PopupHeroBuy", _popupHeroBuy, "GameStateChangeHeroInfoOff");
        Closer("Bn_Close_GetHero", _popupNewHeroGet, "GameStateChangeGetHeroOff");
        // This button already springs the stage panel away (BuildStageMap); here it only gains the
        // back-key message, without a second Button.
        GameObject.Find("Bn_Close_StageInfo").Add<BN_SendMessage>(b => { b._sendMessageTarget = _backKey; b._message = "GameStateChangeStageInfoOff"; });

        GameObject pause = Obj("Panel_Pause");
        // The pause panel closes upward and is parked above, like a popup, while its exit button
        // aims GameQuit at the lobby's IntroMgr.
        Slide("Bn_Close_Pause", pause, pause, _up, "GameStateChangeMain");
        Button("Bn_GameQuit", pause, _introMgr, "GameQuit");
        Park(pause, _up);
    }

    static void BuildMailbox()
    {
        GameObject panel = Obj("Panel_Post");
        // The post item is an inactive template handed to PostMgr as its slot object; its four
        // reward icons start hidden too.
        GameObject item = Obj("PostItem", panel, false);
        item.Add<UISprite>(s => s.spriteName = "Window_04");
        GameObject claim = Obj("Bn_GetReward", item);
        GameObject[] icons = new GameObject[4];
        for (int i = 0; i < 4; i++) icons[i] = Obj("Icon_Reward_" + i, item, false);
        item.Add<PostItem>(p =>
        {
            p._bnGetReward = claim;
            p._labelItemName = Label("Label_ItemName", item);
            p._labelItemInfo = Label("Label_ItemInfo", item);
            p._labelReward = Label("Label_Reward", item);
            p._rewardIcon = icons;
        });
        // The mailbox icon opens the panel from the lobby but starts hidden; the panel is treated
        // as a popup, so it closes and parks upward, with PostOn and PostOff messages for the back
        // key.
        GameObject icon = Slide("Bn_PostIcon", null, panel, Vector3.zero, "GameStateChangePostOn");
        icon.SetActive(false);
        Slide("Bn_Close_Post", panel, panel, _up, "GameStateChangePostOff");
        Park(panel, _up);

        Obj("PostMgr").Add<PostMgr>(p => { p._panelPost = panel; p._postSlotObj = item; p._postIcon = icon; });
        Obj("LoadDataFromWeb").Add<LoadDataFromWeb>(l => l.path = "https://files.example/s/LoadData_JWordDungeon.txt?dl=1");
    }

    static void BuildMiniGame()
    {
        GameObject miniGame = Obj("MiniGame");
        GameObject panel = Obj("Panel_MiniGame");

        // The hero's two colliders split the contacts: the attack box tells MiniGame a monster
        // died and is destroyed 0.1 s later, and the body box tells it the hero died, but only for
        // objects tagged Monster.
        GameObject hero = Obj("MiniGame_Hero", panel);
        Animator animator = hero.Add<Animator>();
        GameObject fxPosition = Obj("FxPosition", hero);
        fxPosition.transform.localPosition = new Vector3(0, 120, 0);
        GameObject attack = Obj("MiniGame_HeroAttack", hero);
        attack.Add<BoxCollider>();
        attack.Add<TriggerSendMessage>(t => { t._messageTarget = miniGame; t._message = "MonsterDeath"; t._isDestroy = true; t._delayDestroyTime = 0.1f; });
        GameObject body = Obj("MiniGame_HeroBody", hero);
        body.Add<BoxCollider>();
        body.Add<Trigger_SendMessage>(t => { t._sendMessageTarget = miniGame; t._message = "HeroDeath"; t._triggerTag = "Monster"; });
        // The hero is placed before the monster is set up, because the monster's AutoMove end
        // point is read from this position below: (0, 85, 0).
        hero.transform.localPosition = new Vector3(0, 85, 0);

        // The monster template starts inactive and carries the Monster tag, which the hero body's
        // trigger filters on.
        GameObject monster = Obj("MiniGame_Monster", panel, false);
        monster.tag = "Monster";
        monster.Add<Animator>();
        monster.Add<BoxCollider>();
        monster.Add<AutoMove>(m => { m._isStartPosSpawnPos = true; m._endPos = hero.transform.localPosition; m._speed = 0.4f; });

        // Effect templates start inactive: the +1 label and the hero-death effect destroy
        // themselves after 0.5 s and 1 s, and the high-score effect disables itself after 1.5 s.
        GameObject hit = Label("Fx_HitLabel", panel, false).gameObject;
        hit.GetComponent<UILabel>().text = "+1";
        hit.Add<AutoDestroy>(a => a._delayTime = 0.5f);
        GameObject death = Obj("Fx_HeroDeath", panel, false);
        death.Add<AutoDestroy>(a => a._delayTime = 1f);
        GameObject highScore = Obj("Fx_HighScore", panel, false);
        highScore.Add<TweenPosition>();
        highScore.Add<TweenAlpha>();
        highScore.Add<AutoDisable>(a => { a._delayTime = 1.5f; a._useTween = true; });
        GameObject reward = Label("MiniGame_Reward", panel).gameObject;
        // The turn buttons send HeroTurn with 0 for left and 1 for right.
        Button("Bn_HeroTurnLeft", panel, miniGame, "HeroTurn", 0);
        Button("Bn_HeroTurnRight", panel, miniGame, "HeroTurn", 1);
        UILabel count = Label("Label_MonDeathCount", panel), best = Label("Label_MiniGameBestScore", panel);
        GameObject start = Button("Bn_MiniGameStart", panel, miniGame, "GameStart");
        // Screen is called after every child exists so parking moves them with the panel; its
        // returned closer becomes MiniGame's close button.
        GameObject close = Screen("MiniGame", panel, "Bn_CloseMiniGame");

        miniGame.Add<MiniGame>(m =>
        {
            m._heroBox = hero;
            m._monsterBox = monster;
            m._bnStart = start;
            m._bnClose = close;
            m._rewardGroup = reward;
            // The gold icon is created inside the setup, as a child of the reward group.
            m._iconGold = Obj("Icon_Gold", reward);
            m._fxPosition = fxPosition;
            m._fxHighScore = highScore;
            m._fxHitLabel = hit;
            m._fxHeroDeth = death;
            m._heroAni = animator;
            m._labelMonDeathCount = count;
            m._labelBestScore = best;
        });
    }

    static void BuildPreLesson()
    {
        GameObject panel = Obj("Panel_PreLesson");
        GameObject scroll = Obj("Panel_ScrollView_PreLesson", panel);
        // The item block is an inactive template whose ObjectLink holds the letter label at index
        // 0 and the romanization at 1.
        GameObject block = Obj("PreLesson_ItemBlock", scroll, false);
        GameObject letter = Label("Label_Letter", block).gameObject;
        GameObject roman = Label("Label_Romanization", block).gameObject;
        block.Add<ObjectLink>(l => l._object = new[] { letter, roman });

        GameObject title = Obj("Box_VowelTitle", scroll);
        // Screen makes the Bn_PreLesson opener, which the last line finds by name, so this call
        // must come first; the opener then both slides the panel and tells PreLessonMgr
        // IShowPreLesson.
        Screen("PreLesson", panel);
        GameObject preLesson = Obj("PreLessonMgr");
        preLesson.Add<PreLessonMgr>(p => { p._firstArrow = Obj("Icon_PreLessonArrow"); p._itemBlock = block; p._vowelTitleBox = title; });
        GameObject.Find("Bn_PreLesson").Add<BN_SendMessage>(b => { b._sendMessageTarget = preLesson; b._message = "IShowPreLesson"; });
    }

    static void BuildOptions()
    {
        GameObject panel = Obj("Panel_Option");
        Label("Label_BuildVersions", panel);
        GameObject option = Obj("OptionMgr");
        option.Add<OptionMgr>();
        Button("Bn_Credits", panel, option, "CreditsMailto");
        Button("Bn_MoreGame", panel, option, "GoMoreGame");
        Button("Bn_GameDataSave", panel, option, "GoGameDataSave");
        // The quality buttons send GameQualitySetting to IntroMgr with 1 for high and 0 for low.
        Button("Bn_QualityHigh", panel, _introMgr, "GameQualitySetting", 1);
        Button("Bn_QualityLow", panel, _introMgr, "GameQualitySetting", 0);

        GameObject romanization = Obj("RomanizationMgr");
        GameObject check = Obj("CheckMark_Romanization", panel);
        romanization.Add<RomanizationMgr>(r => r._checkMarkRomanization = check);
        Button("Bn_Romanization", panel, romanization, "RomanizationOnOff");

        // Four labels give _lastTextIdNum 3, and the loop below gives them ids TRANS_0 to TRANS_3
        // in this order.
        string[] labels = { "Label_OptionTitle", "Label_OptionRomanization", "Label_OptionLanguage", "Label_OptionQuality" };
        GameObject language = Obj("LanguageDataLoad");
        language.Add<LanguageDataLoad>(l => { l.LanguageData = Text("LanguageData.xml"); l._lastTextIdNum = labels.Length - 1; });
        // A later lobby's copy destroys itself in Awake, so the buttons go to the one kept from the first.
        if (LanguageDataLoad._languageDataLoad != null) language = LanguageDataLoad._languageDataLoad.gameObject;
        Button("Bn_LanguageEn", panel, language, "ChangeLanguage", "en");
        Button("Bn_LanguageKr", panel, language, "ChangeLanguage", "kr");
        for (int i = 0; i < labels.Length; i++)
        {
            string id = "TRANS_" + i;
            Label(labels[i], panel).gameObject.Add<LanguageMgr>(m => m._textId = id);
        }
        // Screen comes last, as elsewhere, so the filled panel is parked at x 1500.
        Screen("Option", panel);
    }

    static void BuildWordAudio()
    {
        GameObject audioMgr = Obj("AssetBundleAudioMgr");
        // The download popup is not parked: it starts inactive at the root, Bn_AssetDown activates
        // it, and its close button hides it without any back-key message.
        GameObject popup = Obj("Popup_AssetDown", null, false);
        GameObject open = Obj("Bn_AssetDown");
        open.Add<BN_ObjSetActive>(b => { b._targetObj = popup; b._isOn = true; });
        // The start button sends BundleDownAudio to AssetBundleAudioMgr and gets its own sprite
        // and collider.
        GameObject start = Button("Bn_StartDown", popup, audioMgr, "BundleDownAudio");
        start.Add<UISprite>();
        start.Add<BoxCollider>();
        GameObject close = Obj("Bn_Close_AssetDown", popup);
        close.Add<BN_ObjectHide>(b => b._targetObj = popup);
        // The gauge group starts hidden, as does the rate label, while the value label is shown.
        GameObject gauge = Obj("GaugeGroup_AssetDown", popup, false);

        audioMgr.Add<AssetBundleAudioMgr>(a =>
        {
            a._textAssetDownRate = Label("Label_AssetDownValue", popup);
            a._labelAssetDownRate = Label("Label_AssetDownRate", popup, false);
            a._GaugeAssetDownRate = Sprite("Gauge_AssetDownRate", gauge);
            a._bnAssetDown = open;
            a._bnStartDown = start;
            a._bnClose = close;
        });
        Obj("AssetBundleDownMgr").Add<AssetBundleDownMgr>();
        Obj("AssetBundleLoadMgr").Add<AssetBundleLoadMgr>();
    }

    static void BuildLeaderboards()
    {
        GameObject gps = Obj("GpsMgr");
        // GpsMgr receives four leaderboard names in order a to d; its four buttons sit on the
        // lobby root.
        gps.Add<GpsMgr>(g => g._lbRankName = new[] { "leaderboard_endless_a", "leaderboard_endless_b", "leaderboard_endless_c", "leaderboard_endless_d" });
        Button("Bn_GooglePlayConnect", null, gps, "ConncetButtonPress");
        Button("Bn_Leaderboard", null, gps, "LoginAndShowLeaderboard");
        Button("Bn_Achievements", null, gps, "showAchievementsUI");
        Button("Bn_ReportAchievement", null, gps, "reportAchievement");
    }

    static void BuildHelpers()
    {
        GameObject orc = Obj("Bg_Orc");
        orc.Add<Animator>();
        // The orc walks between x -200 and 200 at speed 100, pausing 1 s and playing Walk.
        orc.Add<MoveLoop>(m => { m._minX = -200; m._maxX = 200; m._speed = 100; m._pauseTime = 1; m._isAnimation = true; m._aniName = "Walk"; });

        // Three tiles 8 apart; one that reaches the strip's end is moved on by 24, behind the last.
        GameObject strip = Obj("Bg_TileLoop");
        strip.Add<Move_TileLoop>(m => m._speed = 2);
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Obj("Bg_Tile_" + i, strip);
            // The tiles sit at x 0, 8 and 16 and are tagged Tile for the end trigger.
            tile.transform.localPosition = new Vector3(8 * i, 0, 0);
            tile.tag = "Tile";
            tile.Add<BoxCollider>();
        }
        GameObject end = Obj("Bg_TileEnd");
        // The end marker sits at x -8, one spacing before the first tile and outside the strip; a
        // Tile touching it makes the strip receive TileMove.
        end.transform.localPosition = new Vector3(-8, 0, 0);
        end.Add<BoxCollider>();
        end.Add<Trigger_SendMessage>(t => { t._sendMessageTarget = strip; t._message = "TileMove"; t._triggerTag = "Tile"; });

        Obj("DontDestroyObj").Add<DontDestroyObj>();
        GameObject root = Obj("UIRoot");
        // The camera is a child of UIRoot, and UIRoot's Camera_Resolution is added after it.
        Obj("Camera", root).Add<Camera>();
        root.Add<Camera_Resolution>();
    }
}
