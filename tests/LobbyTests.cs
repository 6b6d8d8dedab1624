/*
 * Drives the lobby through Game.InLobby and checks what it shows and saves: currencies and the
 * selected hero, the stage map and its locks, endless dungeons, group unlocking, energy, hero
 * buying and level-ups, daily missions, cheats and word buttons. Most tests seed PlayerPrefs and
 * relaunch, so the lobby reads the seeded save on start, then compare label texts, positions and
 * saved values. Children scans Engine.Live for objects whose parent is the named object, and Shown
 * reads activeSelf, so a hidden parent does not hide a child.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>Saves the key/value pairs (int or string), then launches again into the lobby.</summary>
    static void Relaunch(Game g, params object[] pairs)
    {
        // Pairs are read as key then value, so the array needs an even length with string keys; an
        // int value goes through SetInt and any other value is cast to string.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (pairs[i + 1] is int) PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
            else PlayerPrefs.SetString((string)pairs[i], (string)pairs[i + 1]);
        }
        // The values are written before the launch, so the lobby starts from them.
        g.Launch();
        g.Run("wait 1");
    }

    static string[] Texts(Game g, params string[] names) { return names.Select(n => g.Get<UILabel>(n).text).ToArray(); }

    static string[] Prefs(Game g, params string[] keys) { return keys.Select(g.Pref).ToArray(); }

    static GameObject[] Children(Game g, string name) { return Engine.Live().Where(o => o.transform.parent == g.Obj(name).transform).ToArray(); }

    /// <summary>
    /// Single throws unless exactly one child has that name.
    /// </summary>
    static GameObject Child(Game g, string name, string child) { return Children(g, name).Single(o => o.name == child); }

    static bool Shown(Game g, string name) { return g.Obj(name).activeSelf; }

    [Fact]
    public void LobbyShowsAssetsUserAndTheSelectedHero()
    {
        using (Game g = Game.InLobby())
        {
            // A fresh save shows 0 gold and 0 rubies, the stored user id and the hero Lancelot at
            // level 1.
            Assert.Equal(new[] { "0", "0", g.Pref("UserId"), "Lancelot", "LV.1", "None", "100" },
                Texts(g, "Label_MyGold", "Label_MyRuby", "LabelUserId", "Label_HeroName", "Label_HeroLv", "Label_HeroSkill", "Label_HeroBuyCost"));
            Assert.Equal(new[] { 64, 64, 64 }, new[] { "Gauge_Hp", "Gauge_ATK", "Gauge_DEF" }.Select(n => g.Get<UISprite>(n).width));
            Assert.Equal("HeroModel_0(Clone)", Children(g, "HeroSlot").Single().name);
            Assert.Contains("sound=Sound_1 playing", g.Run("show BGM"));
        }
    }

    [Fact]
    public void StageMapTapOnAnOpenStageListsItsWordsAndSelectsIt()
    {
        using (Game g = Game.InLobby())
        {
            // Pages A to C hold 50 stage buttons each and D holds 51, 201 in all, up to
            // Bn_Stage_200.
            Assert.Equal(new[] { 50, 50, 50, 51 }, "ABCD".Select(p => Children(g, "Panel_SelectStagePage" + p).Count(o => o.name.StartsWith("Bn_Stage_"))));
            Assert.NotNull(g.Obj("Bn_Stage_200"));
            Assert.Equal("1", Texts(g, "Bn_Stage_0/Label_StageNum")[0]);
            Assert.False(Child(g, "Bn_Stage_0", "Img_Lock").activeSelf);
            // Stage 0 is open and stage 1 locked, matching their install values 0 and -1.
            Assert.True(Child(g, "Bn_Stage_1", "Img_Lock").activeSelf);
            Assert.Equal(new[] { "0%", "0%" }, Texts(g, "LabelStageClearRateA", "LabelStageClearRateB"));
            Assert.Equal(new[] { true, false, false, false }, "ABCD".Select(c => Shown(g, "LabelStageClearRate" + c)));
            // Only group A's clear rate shows, while groups B to D sit behind lock boxes.
            Assert.Equal(new[] { true, true, true }, "BCD".Select(c => Shown(g, "Box_StageLock" + c)));

            g.Run("click Bn_Stage_0", "wait 1");
            WordDataLoad words = WordDataLoad._wordDataLoad;
            Assert.Equal("사과[sagwa]", words._wordDataDbKr[0]);
            // Stage 0 covers words 0 to 4: the Korean words fill Label_QuestWordJp and the English
            // ones Label_QuestWordKr, each followed by a blank line, with the English list
            // starting one line lower.
            Assert.Equal(string.Concat(Enumerable.Range(0, 5).Select(i => words._wordDataDbKr[i] + "\n\n")), Texts(g, "Label_QuestWordJp")[0]);
            Assert.Equal("\n" + string.Concat(Enumerable.Range(0, 5).Select(i => words._wordDataDbEn[i] + "\n\n")), Texts(g, "Label_QuestWordKr")[0]);
            Assert.Equal(new[] { "0", "0", "4" }, Prefs(g, "SelectStageNum", "MinWordNum", "MaxWordNum"));
            Assert.Equal(Vector3.zero, g.Obj("Panel_StageInfo").transform.localPosition);
            Assert.False(Shown(g, "Label_QuestInfinite_Rule"));
            Assert.False(SystemStateMgr._systemStateMgr._isInfiniteDungeon);
        }
    }

    [Fact]
    public void StageButtonsFollowTheSaveAndALockedOneDoesNothing()
    {
        using (Game g = Game.InLobby())
        {
            // Stars follow the saved value: 2 lights the first two, and stage 0 at 0 lights none.
            Relaunch(g, "Stage_1", 2, "Stage_2", 3, "Stage_50", 3);
            Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Child(g, "Bn_Stage_1", "Star_" + i).activeSelf));
            Assert.Equal(new[] { false, false, false }, Enumerable.Range(0, 3).Select(i => Child(g, "Bn_Stage_0", "Star_" + i).activeSelf));
            // The expected rates fit three stars for each of a group's 50 stages: group A has 2 +
            // 3 = 5 of 150, shown as 3%, and group B 3 of 150, 2%.
            Assert.Equal(new[] { "3%", "2%" }, Texts(g, "LabelStageClearRateA", "LabelStageClearRateB"));

            // A locked stage is drawn grey without a label effect, and clicking it saves no word
            // range and leaves the panel away at y 1500.
            Assert.Equal(new Color(0.7f, 0.7f, 0.7f), g.Get<UISprite>("Bn_Stage_3").color);
            Assert.Equal(UILabel.Effect.None, g.Get<UILabel>("Bn_Stage_3/Label_StageNum").effectStyle);
            g.Run("click Bn_Stage_3", "wait 1");
            Assert.False(PlayerPrefs.HasKey("MinWordNum"));
            Assert.Equal("0", g.Pref("SelectStageNum"));
            Assert.Equal(new Vector3(0, 1500, 0), g.Obj("Panel_StageInfo").transform.localPosition);
        }
    }

    [Fact]
    public void EndlessDungeonWarnsWhileLockedAndOpensAfterItsGroupsLastStage()
    {
        using (Game g = Game.InLobby())
        {
            // While locked, the endless dungeon hides its best score and its click only warns.
            Assert.False(Child(g, "Bn_InfiniteDungeonA", "Label_BestScore").activeSelf);
            g.Run("click Bn_InfiniteDungeonA");
            Assert.Equal("You can enter after clearing\nLevel 1 dungeon.", Texts(g, "LabelWarningMessage")[0]);
            Assert.Equal(new Vector3(0, 1500, 0), g.Obj("Panel_StageInfo").transform.localPosition);

            // Clearing stage 49, the last of group A, opens endless A, saves Stage_100000 as 0 and
            // shows the saved best score of 12.
            Relaunch(g, "Stage_49", 1, "Stage_100000_Score", 12);
            Assert.Equal("0", g.Pref("Stage_100000"));
            Assert.False(Shown(g, "Icon_LockStageE"));
            Assert.Equal("12", Texts(g, "Bn_InfiniteDungeonA/Label_BestScore")[0]);
            g.Run("click Bn_InfiniteDungeonA", "wait 1");
            Assert.Equal("All questions of Level 1\nwill appear", Texts(g, "Label_QuestInfinite")[0]);
            Assert.True(Shown(g, "Label_QuestInfinite_Rule"));
            Assert.False(Shown(g, "WordStats_0"));
            // Endless A uses words 0 to 249, 50 stages of five words each; it hides the word list
            // and shows the endless rule instead.
            Assert.Equal(new[] { "100000", "0", "249" }, Prefs(g, "SelectStageNum", "MinWordNum", "MaxWordNum"));
            Assert.Equal(Vector3.zero, g.Obj("Panel_StageInfo").transform.localPosition);
            Assert.True(SystemStateMgr._systemStateMgr._isInfiniteDungeon);

            // Endless D stays locked, and its warning names level 4.
            g.Run("click Bn_InfiniteDungeonD");
            Assert.Equal("You can enter after clearing\nLevel 4 dungeon.", Texts(g, "LabelWarningMessage")[0]);
            // A saved clear value outlives the next lobby.
            Relaunch(g, "Stage_100000", 2);
            Assert.Equal("2", g.Pref("Stage_100000"));
        }
    }

    [Fact]
    public void UnlockingAGroupTakesFiftyRubiesOrWarns()
    {
        using (Game g = Game.InLobby())
        {
            // 49 rubies are one short of the 50 needed, so nothing is spent or unlocked.
            Relaunch(g, "MyRuby", 49);
            g.Run("click Bn_UnLockStageB");
            Assert.Equal("You don't have enough rubies.", Texts(g, "LabelWarningMessage")[0]);
            Assert.Equal(new[] { "49", "0" }, Prefs(g, "MyRuby", "StageGroupLock_0"));

            // With 50, the unlock spends them all, sets StageGroupLock_0 to 1 and shows group B's
            // clear rate in place of its lock.
            Relaunch(g, "MyRuby", 50);
            g.Run("click Bn_UnLockStageB");
            Assert.Equal(new[] { "New Dungeon is unlocked.", "0" }, Texts(g, "LabelInfoMessage", "Label_MyRuby"));
            Assert.Equal(new[] { "0", "1" }, Prefs(g, "MyRuby", "StageGroupLock_0"));
            Assert.Equal(new[] { false, false, true }, new[] { "Icon_LockStageB", "Box_StageLockB", "LabelStageClearRateB" }.Select(n => Shown(g, n)));

            // After a relaunch group B stays open while C and D stay locked.
            Relaunch(g);
            Assert.Equal(new[] { false, true, true }, "BCD".Select(c => Shown(g, "Box_StageLock" + c)));
            Assert.True(Shown(g, "LabelStageClearRateB"));
        }
    }

    [Fact]
    public void StartSpendsOneEnergyAndLoadsTheBattle()
    {
        using (Game g = Game.InLobby())
        {
            // Starting a stage spends one of the five energy points and enables PreLoading, which
            // reaches the Main scene within 0.6 seconds.
            g.Run("click Bn_Stage_0", "click Bn_StartStage");
            Assert.Equal("4", g.Pref("UserAp"));
            Assert.True(g.Get<PreLoading>("PreLoading").enabled);
            g.Run("wait 0.6");
            Assert.Equal("Scene: Main", g.Run("scene").Trim());
        }
    }

    [Fact]
    public void WithoutEnergyTheLobbyWarnsAndRandomModesSetTheirWordRange()
    {
        using (Game g = Game.InLobby())
        {
            // With 0 energy the all-random mode still saves its range of 0 to 1004, but it warns,
            // spends nothing and stays in the Intro scene.
            Relaunch(g, "UserAp", 0);
            g.Run("click Bn_AllRandomWord", "wait 1");
            Assert.Equal("You can't enter due to the lack of energy.", Texts(g, "LabelWarningMessage")[0]);
            Assert.Equal(new[] { "0", "1004", "0" }, Prefs(g, "MinWordNum", "MaxWordNum", "UserAp"));
            Assert.False(g.Get<PreLoading>("PreLoading").enabled);
            Assert.Equal("Scene: Intro", g.Run("scene").Trim());

            // One energy point is enough for part-random, which uses words 0 to 4 and spends that
            // last point.
            Relaunch(g, "UserAp", 1);
            g.Run("click Bn_PartRandomWord");
            Assert.Equal(new[] { "0", "4", "0" }, Prefs(g, "MinWordNum", "MaxWordNum", "UserAp"));
            Assert.True(g.Get<PreLoading>("PreLoading").enabled);
        }
    }

    [Fact]
    public void HeroesAreSelectedAndBought()
    {
        using (Game g = Game.InLobby())
        {
            // An unowned hero shows an empty level label.
            Assert.Equal(new[] { "LV.1", "" }, Texts(g, "BnHeroSelect_0/Label_HeroSelectLv", "BnHeroSelect_1/Label_HeroSelectLv"));
            Relaunch(g, "MyGold", 1000);
            // Tapping an unowned hero opens the buy popup without changing SelectHero.
            g.Run("click BnHeroSelect_1");
            Assert.True(Shown(g, "PopupHeroBuy"));
            Assert.Equal(new[] { "Galahad\n", "Time_+0.5", "1000" }, Texts(g, "Label_BuyHeroName", "Label_BuyHeroSkill", "Label_BnHeroBuyCost"));
            Assert.Equal(new[] { 117, 64, 64 }, new[] { "Gauge_BuyHeroHp", "Gauge_BuyHeroATK", "Gauge_BuyHeroDEF" }.Select(n => g.Get<UISprite>(n).width));
            Assert.Equal("0", g.Pref("SelectHero"));

            // Buying with exactly 1000 gold leaves 0, owns Galahad at level 1, selects him and
            // shows the new-hero popup.
            g.Run("click Bn_BuyHero", "wait 0.1");
            Assert.Equal(new[] { "1", "1", "0" }, Prefs(g, "Hero_1", "SelectHero", "MyGold"));
            Assert.Equal(new[] { "Galahad", "LV.1", "0", "LV.1" }, Texts(g, "Label_HeroName", "Label_HeroLv", "Label_MyGold", "BnHeroSelect_1/Label_HeroSelectLv"));
            Assert.False(Shown(g, "PopupHeroBuy"));
            Assert.True(Shown(g, "Popup_NewHeroGet"));
            Assert.Equal("HeroPic_1", g.Get<UISprite>("Sprite_NewHeroPic").spriteName);

            // Reselecting hero 0 puts its model back as the slot's only child.
            g.Run("click BnHeroSelect_0", "wait 0.1");
            Assert.Equal("0", g.Pref("SelectHero"));
            Assert.Equal("Lancelot", Texts(g, "Label_HeroName")[0]);
            Assert.Equal("HeroModel_0(Clone)", Children(g, "HeroSlot").Single().name);
        }
    }

    [Fact]
    public void HeroLevelUpCostsByIdAndLevelAndBuyingWarnsWithoutGold()
    {
        using (Game g = Game.InLobby())
        {
            // Percival at level 3 costs 900 to level up; from 2200 gold that leaves 1300, and the
            // cost at level 4 becomes 1,200.
            Relaunch(g, "Hero_2", 3, "SelectHero", 2, "MyGold", 2200);
            Assert.Equal(new[] { "Percival", "LV.3", "900", "Shield_x1" }, Texts(g, "Label_HeroName", "Label_HeroLv", "Label_HeroBuyCost", "Label_HeroSkill"));
            // A level-up also brings DailyAchieve2 to 1 of its target of 2.
            g.Run("click Bn_HeroLevelUp", "wait 1.6");
            Assert.Equal(new[] { "1300", "4", "1" }, Prefs(g, "MyGold", "Hero_2", "DailyAchieve2"));
            Assert.Equal(new[] { "LV.4", "1,200", "Percival's level becomes Lv.4", "1/2", "LV.4" },
                Texts(g, "Label_HeroLv", "Label_HeroBuyCost", "LabelInfoLvUpMessage", "Label_AchieveCount_2", "BnHeroSelect_2/Label_HeroSelectLv"));
            Assert.All(Enumerable.Range(0, 4), i => Assert.True(Shown(g, "Fx_LvUpLabel_" + i)));
            // The effect hides itself, so the next level-up shows it again.
            g.Run("wait 2.5");
            Assert.All(Enumerable.Range(0, 4), i => Assert.False(Shown(g, "Fx_LvUpLabel_" + i)));
            // The second level-up takes 1300 - 1200 = 100 and raises Percival to level 5.
            g.Run("click Bn_HeroLevelUp", "wait 1.6");
            Assert.All(Enumerable.Range(0, 4), i => Assert.True(Shown(g, "Fx_LvUpLabel_" + i)));

            // 100 gold does not cover the next level, so the click only warns.
            g.Run("click Bn_HeroLevelUp");
            Assert.Equal("You don't have enough gold coins or ruby.", Texts(g, "LabelWarningMessage")[0]);
            Assert.Equal(new[] { "100", "5" }, Prefs(g, "MyGold", "Hero_2"));

            // Buying hero 8 with 100 gold warns, keeps the popup open and leaves ownership,
            // selection and gold as they were.
            g.Run("wait 2", "click BnHeroSelect_8", "click Bn_BuyHero");
            Assert.Equal("You don't have enough gold coins or ruby.", Texts(g, "LabelWarningMessage")[0]);
            Assert.Equal(new[] { "0", "2", "100" }, Prefs(g, "Hero_8", "SelectHero", "MyGold"));
            Assert.True(Shown(g, "PopupHeroBuy"));
        }
    }

    [Fact]
    public void ADailyMissionAtItsTargetPaysTwoRubiesOnce()
    {
        using (Game g = Game.InLobby())
        {
            // 3 reaches mission 1's target of 3, so its label reads Get.
            Relaunch(g, "DailyAchieve1", 3);
            Assert.Equal("Get", Texts(g, "Label_AchieveCount_1")[0]);
            // The second click pays nothing more: the claim stores 99 and the label reads
            // Complete.
            g.Run("click Bn_Achieve_1", "click Bn_Achieve_1");
            Assert.Equal(new[] { "2", "99" }, Prefs(g, "MyRuby", "DailyAchieve1"));
            Assert.Equal(new[] { "Complete", "2", "You earned 2 rubies" }, Texts(g, "Label_AchieveCount_1", "Label_MyRuby", "LabelInfoMessage"));
            Assert.Equal("Window_05", g.Get<UISprite>("Bn_Achieve_1").spriteName);
            Assert.False(Shown(g, "Bn_Achieve_Bg_1"));

            Relaunch(g);
            // After a relaunch the claimed mission stays Complete and counts toward mission 4,
            // shown as 1/4.
            Assert.Equal(new[] { "Complete", "1/4" }, Texts(g, "Label_AchieveCount_1", "Label_AchieveCount_4"));
            g.Run("click Bn_Achieve_1");
            Assert.Equal("2", g.Pref("MyRuby"));
        }
    }

    [Fact]
    public void DailyMissionsResetOnANewDayAndTheFifthFollowsTheOtherFour()
    {
        using (Game g = Game.InLobby())
        {
            // Missions 0 to 3 have targets 10, 3, 2 and 5; three of them are at their targets or
            // claimed, so mission 4 reads 3/4 and its click pays nothing.
            Relaunch(g, "DailyAchieve0", 10, "DailyAchieve1", 99, "DailyAchieve2", 2, "DailyAchieve3", 4);
            Assert.Equal(new[] { "Get", "Complete", "Get", "4/5", "3/4" }, Enumerable.Range(0, 5).Select(i => Texts(g, "Label_AchieveCount_" + i)[0]));
            g.Run("click Bn_Achieve_4");
            Assert.Equal("0", g.Pref("MyRuby"));

            // Bringing mission 3 to 5 completes all four, so mission 4 pays 2 rubies and is stored
            // as 99.
            Relaunch(g, "DailyAchieve3", 5);
            Assert.Equal(new[] { "Get", "Get" }, Texts(g, "Label_AchieveCount_3", "Label_AchieveCount_4"));
            g.Run("click Bn_Achieve_4");
            Assert.Equal(new[] { "2", "99" }, Prefs(g, "MyRuby", "DailyAchieve4"));
            Assert.Equal("Complete", Texts(g, "Label_AchieveCount_4")[0]);

            // A RecDate that differs from today's makes the launch clear all five counters and
            // store today's date as month/day.
            Relaunch(g, "RecDate", "0");
            Assert.Equal(new[] { "0", "0", "0", "0", "0" }, Enumerable.Range(0, 5).Select(i => g.Pref("DailyAchieve" + i)));
            Assert.Equal(new[] { "0/10", "0/3", "0/2", "0/5", "0/4" }, Enumerable.Range(0, 5).Select(i => Texts(g, "Label_AchieveCount_" + i)[0]));
            Assert.Equal(DateTime.Now.ToString("M/d"), g.Pref("RecDate"));
        }
    }

    [Fact]
    public void CheatsSetWhatTheyName()
    {
        using (Game g = Game.InLobby())
        {
            // Together the gold cheat with arguments 0, 2, 4 and 5 and the state cheat give
            // 100,000 gold, 1,500 rubies, all nine heroes and the stage values checked below.
            g.Run("send IntroMgr CheatGold 0", "send IntroMgr CheatGold 2", "send IntroMgr CheatGold 4", "send IntroMgr CheatGold 5", "send IntroMgr CheatState");
            Assert.Equal(new[] { "100000", "1500" }, Prefs(g, "MyGold", "MyRuby"));
            Assert.All(Enumerable.Range(0, 9), i => Assert.Equal("1", g.Pref("Hero_" + i)));
            Assert.Equal(new[] { "3", "3", "1", "1", "1", "0", "-1", "1", "1", "-1" },
                Prefs(g, "Stage_0", "Stage_17", "Stage_18", "Stage_19", "Stage_37", "Stage_38", "Stage_39", "Stage_57", "Stage_75", "Stage_76"));
            // The cheated amounts are saved, so the next lobby shows them with thousands
            // separators.
            Relaunch(g);
            Assert.Equal(new[] { "100,000", "1,500" }, Texts(g, "Label_MyGold", "Label_MyRuby"));
        }
    }

    [Fact]
    public void WordButtonsSpeakTheirWordAndOpenTheBookmarkPopup()
    {
        using (Game g = Game.InLobby())
        {
            // Stage 50 covers words 250 to 254, so its fourth word button speaks WordAudio_253 at
            // pitch 0.9.
            g.Run("click Bn_Stage_50", "wait 1", "send WordStats_3 SpeakWord");
            AudioSource audio = g.Get<AudioSource>("WordStats_3");
            Assert.Equal("WordAudio_253", audio.clip.name);
            Assert.True(audio.isPlaying);
            Assert.Equal(0.9f, audio.pitch);
            // The bookmark action on a word button opens the bookmark popup.
            g.Run("send WordStats_0 BookmarkWord");
            Assert.True(Shown(g, "Popup_SetBookmark"));
        }
    }
}
