/*
 * Battle scenarios for the Main scene, driven through the Game harness: g.Run feeds commands such
 * as click, wait, back, send and scene and returns their output, while g.Get, g.Obj and g.Pref
 * read components, objects and stored prefs. A battle is entered either through the lobby's
 * buttons or directly by Enter, which writes the PlayerPrefs the lobby would write and boots Main.
 * Answer chains the turn helpers in order: wait for the answer timer, find the asked word from the
 * question label, then tap a right or wrong option. Panels count as open when their localPosition
 * is zero and shut at (-1500, 0, 0).
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>Stage 0 entered from the lobby: its button, then the start button.</summary>
    static Game FromLobby(int level = 1)
    {
        Game g = Game.InLobby();
        // Setting Hero_0 before the clicks gives hero 0 the requested level; FromLobby(200) is
        // strong enough to end stage 0 with one right answer.
        PlayerPrefs.SetInt("Hero_0", level);
        // The scene switch happens at frame end, so the wait lets it finish before the scene
        // check.
        g.Run("click Bn_Stage_0", "click Bn_StartStage", "wait 1");
        Assert.Equal("Scene: Main", g.Run("scene").Trim());
        return g;
    }

    /// <summary>A battle started as the lobby leaves it: the stage, its word range, the hero, and
    /// the endless flag (stages from 100000) on SystemStateMgr.</summary>
    static Game Battle(int stage, int hero = 0, int level = 1, int romanization = 0)
    {
        // The first wait lets the new Game settle before prefs are written; Enter then boots Main
        // directly, skipping the lobby's buttons.
        Game g = new Game();
        g.Run("wait 1");
        PlayerPrefs.SetInt("Romanization", romanization);
        Enter(stage, hero, level);
        return g;
    }

    static void Enter(int stage, int hero = 0, int level = 1)
    {
        bool endless = stage >= 100000;
        // Normal stages own five words and endless ones 250: stage 3 gives words 15 to 19, stage
        // 100002 gives 500 to 749.
        int min = endless ? (stage - 100000) * 250 : stage * 5;
        PlayerPrefs.SetInt("SelectStageNum", stage);
        PlayerPrefs.SetInt("MinWordNum", min);
        PlayerPrefs.SetInt("MaxWordNum", min + (endless ? 249 : 4));
        PlayerPrefs.SetInt("SelectHero", hero);
        PlayerPrefs.SetInt("Hero_" + hero, level);
        // The endless flag reaches Main through SystemStateMgr's static instance; one is made only
        // when none exists, so later calls reuse it, and the next line expects the added component
        // to have become _systemStateMgr.
        if (SystemStateMgr._systemStateMgr == null) new GameObject("SystemStateMgr").AddComponent<SystemStateMgr>();
        SystemStateMgr._systemStateMgr._isInfiniteDungeon = endless;
        Engine.Boot("Main");
    }

    static void WaitQuestion(Game g)
    {
        Timer_SendMessage timer = g.Get<Timer_SendMessage>("Gauge_AnswerTimer");
        // At most 100 steps of 0.1 s, so a question that has not appeared within 10 simulated
        // seconds fails the assertion instead of looping forever.
        for (int i = 0; i < 100 && !timer._onTimer; i++) g.Run("wait 0.1");
        Assert.True(timer._onTimer);
    }

    /// <summary>The asked word's id, found from the question label in the stage's word range.</summary>
    static int Asked(Game g)
    {
        int min = PlayerPrefs.GetInt("MinWordNum");
        // The range holds MinWordNum through MaxWordNum inclusive, 0 to 4 for stage 0; the text
        // before '[' in a Korean entry is what the question label shows, and First throws if no
        // word in range matches.
        return Enumerable.Range(min, PlayerPrefs.GetInt("MaxWordNum") - min + 1)
            .First(w => WordDataLoad._wordDataLoad._wordDataDbKr[w].Split('[')[0] == g.Get<UILabel>("Label_Question").text);
    }

    /// <summary>Waits for the next question, taps the button whose label is (or is not) the asked
    /// word's meaning after the delay, and lets the exchange play out.</summary>
    static void Answer(Game g, bool right, float delay = 0, float after = 1.1f)
    {
        WaitQuestion(g);
        g.Run("wait " + delay.ToString(CultureInfo.InvariantCulture));
        string meaning = WordDataLoad._wordDataLoad._wordDataDbEn[Asked(g)];
        // First finds the lowest button whose match with the meaning equals right: with right true
        // it is the correct option, with right false the first wrong one.
        int bn = Enumerable.Range(0, 4).First(i => (g.Get<UILabel>("Label_Ex" + i).text == meaning) == right);
        // The default 1.1 s lets the judgment and damage show; tests pass 5.5 s or 6.5 s where a
        // defeat or victory panel must open.
        g.Run("click Bn_Ex" + bn, "wait " + after.ToString(CultureInfo.InvariantCulture));
    }

    static string Text(Game g, string name) { return g.Get<UILabel>(name).text; }

    static bool Active(Game g, string name) { return g.Obj(name).activeInHierarchy; }

    static int Hp(Game g, string gauge) { return g.Get<UiGauge>(gauge)._currentValue; }

    static Vector3 At(Game g, string name) { return g.Obj(name).transform.localPosition; }

    [Fact]
    public void NormalStageWonWithoutAHit()
    {
        using (Game g = FromLobby())
        {
            Assert.Equal("4", g.Pref("UserAp"));
            Assert.Equal("Lv.1 Lancelot", Text(g, "Label_Top_HeroInfo"));
            WaitQuestion(g);
            string[] answers = Enumerable.Range(0, 4).Select(i => Text(g, "Label_Ex" + i)).ToArray();
            Assert.Contains(WordDataLoad._wordDataLoad._wordDataDbEn[Asked(g)], answers);
            Assert.Equal(4, answers.Distinct().Count());
            // Hero 0 at Lv.1 deals 12, doubled when quick: five quick answers fell the 110 HP orc.
            for (int i = 0; i < 5; i++) Answer(g, true);
            g.Run("wait 5.5");
            Assert.Equal(Vector3.zero, At(g, "Panel_Result"));
            // The label lists asked, right, then percent right: five asked, five right.
            Assert.Equal("5\n5\n100%", Text(g, "Label_QuestionResult"));
            Assert.True(Active(g, "Star_2"));
            Assert.Equal(new[] { "3", "0", "60", "1" }, new[] { "Stage_0", "Stage_1", "MyGold", "MyRuby" }.Select(g.Pref));
            Assert.Equal("1", Text(g, "Label_RubyReward"));
            // DailyAchieve3 counts critical hits, five quick answers here.
            Assert.Equal(new[] { "1", "1", "5" }, new[] { "DailyAchieve0", "DailyAchieve1", "DailyAchieve3" }.Select(g.Pref));
        }
    }

    [Fact]
    public void StarsFollowTheHitsTakenAndAreNeverLowered()
    {
        // Hero 0 at Lv.200 fells stage 4's orc with one blow and takes 1 a hit.
        using (Game g = Battle(4, 0, 200))
        {
            // Trace: one miss gives 2 stars and 200 gold; three misses would give 1 star but the
            // stored 2 stays, adding 100; no misses give 3 stars, 300 gold and the first-clear
            // ruby; a repeat 3-star clear adds 300 more but no ruby.
            int[] wrongs = { 1, 3, 0, 0 };
            string[] stars = { "2", "2", "3", "3" };
            string[] gold = { "200", "300", "600", "900" };
            string[] rubies = { "0", "0", "1", "1" };
            for (int b = 0; b < wrongs.Length; b++)
            {
                // Enter reboots Main on the same Game, so prefs and SystemStateMgr carry over
                // between battles.
                if (b > 0) Enter(4, 0, 200);
                for (int i = 0; i < wrongs[b]; i++) Answer(g, false);
                Answer(g, true, 0, 6.5f);
                Assert.Equal(stars[b], g.Pref("Stage_4"));
                Assert.Equal(gold[b], g.Pref("MyGold"));
                Assert.Equal(rubies[b], g.Pref("MyRuby"));
                // Star 0 is always lit, star 1 with fewer than three misses, star 2 only with
                // none.
                Assert.Equal(new[] { true, wrongs[b] < 3, wrongs[b] == 0 }, Enumerable.Range(0, 3).Select(i => Active(g, "Star_" + i)));
            }
            // The win opened stage 5 at 0 stars; a lost, unopened stage reads -1, as
            // DefeatContinuesForARubyOrAnAdThenGivesUp shows.
            Assert.Equal("0", g.Pref("Stage_5"));
        }
    }

    [Fact]
    public void WrongAnswersAndTimeOutsHurtQuickRightOnesAreCritical()
    {
        // Romanization 1 makes the pronunciation label show the '[' part of the asked word's
        // Korean entry.
        using (Game g = Battle(0, 0, 1, 1))
        {
            WaitQuestion(g);
            Assert.Equal("[" + WordDataLoad._wordDataLoad._wordDataDbKr[Asked(g)].Split('[')[1], Text(g, "Label_PronunciationWord"));
            Answer(g, false);
            Assert.Equal("[ff0000]Wrong", Text(g, "Label_Judgment"));
            // The miss deals 9; the time-out after 5.5 s deals the same 9, 92 to 83, and the score
            // reads right | wrong.
            Assert.Equal(92, Hp(g, "Gauge_HpHero"));
            Assert.Equal("9", Text(g, "Fx_DamageCountL"));
            WaitQuestion(g);
            g.Run("wait 5.5");
            Assert.Equal("[ff0000]Time Over", Text(g, "Label_Judgment"));
            Assert.Equal(83, Hp(g, "Gauge_HpHero"));
            Assert.Equal("0 | 2", Text(g, "Label_Score"));
            // A right answer after 1.5 s is not quick: 12 damage, 110 to 98, no critical effect
            // and no DailyAchieve3 count.
            Answer(g, true, 1.5f);
            Assert.Equal(98, Hp(g, "Gauge_HpMonster"));
            Assert.False(Active(g, "Fx_Critical"));
            Assert.Equal("0", g.Pref("DailyAchieve3"));
            // A quick right answer is critical: 24 damage, 98 to 74.
            Answer(g, true);
            Assert.Equal(74, Hp(g, "Gauge_HpMonster"));
            Assert.Equal("24", Text(g, "Fx_CriDamageCountR"));
            Assert.True(Active(g, "Fx_Critical"));
            Assert.Equal("1", g.Pref("DailyAchieve3"));
            Assert.Equal("2 | 2", Text(g, "Label_Score"));
        }
    }

    [Fact]
    public void ShieldBlocksButCountsAndRebirthBringsBackHalf()
    {
        // Hero 8 (one shield, one rebirth, 301 HP); stage 199's orc strikes for 407.
        using (Game g = Battle(199, 8))
        {
            WaitQuestion(g);
            Assert.Equal("", Text(g, "Label_PronunciationWord"));
            Answer(g, false);
            // The shield blocks the first miss, so HP stays 301 while the score still counts the
            // miss.
            Assert.Equal(301, Hp(g, "Gauge_HpHero"));
            Assert.True(Active(g, "Fx_DamageCountShield"));
            Assert.Equal("0 | 1", Text(g, "Label_Score"));
            Assert.Equal("Rebirth_x1", Text(g, "Label_AbilityInfo"));
            // The second miss, 407 against 301 HP, is lethal; rebirth brings back half, 301 / 2
            // rounded down to 150, and spends the only rebirth, which empties the ability label.
            Answer(g, false, 0, 2.1f);
            Assert.Equal(150, Hp(g, "Gauge_HpHero"));
            Assert.True(Active(g, "Fx_Rebirth"));
            Assert.Equal("", Text(g, "Label_AbilityInfo"));
            // With no shield or rebirth left the third miss ends the battle and opens the
            // pre-result panel.
            Answer(g, false, 0, 5.5f);
            Assert.Equal(Vector3.zero, At(g, "Panel_PreResult"));
        }
    }

    [Fact]
    public void DefeatContinuesForARubyOrAnAdThenGivesUp()
    {
        // Hero 0 at Lv.1 falls to stage 199's orc on a single miss.
        using (Game g = Battle(199))
        {
            PlayerPrefs.SetInt("MyRuby", 1);
            Answer(g, false, 0, 5.5f);
            Assert.True(Active(g, "Fx_GameOver"));
            Assert.Equal("1", Text(g, "Label_RubyCount"));
            // The ruby continue spends the only ruby, shuts the pre-result panel and resumes at 50
            // HP.
            g.Run("click Bn_RubyContinue", "wait 1");
            Assert.Equal("0", g.Pref("MyRuby"));
            Assert.Equal(new Vector3(-1500, 0, 0), At(g, "Panel_PreResult"));
            Assert.Equal(50, Hp(g, "Gauge_HpHero"));

            Answer(g, false, 0, 5.5f);
            g.Run("click Bn_RubyContinue");
            // With no ruby left the continue only shows the warning and the pre-result panel stays
            // open; the ad continue still works.
            Assert.Equal("You don't have enough ruby.", Text(g, "LabelWarningMessage"));
            Assert.Equal(new Vector3(0, 310, 0), At(g, "WarningMessage"));
            Assert.Equal(Vector3.zero, At(g, "Panel_PreResult"));
            g.Run("click Bn_AdsContinue", "wait 1");
            Assert.Equal(50, Hp(g, "Gauge_HpHero"));

            Answer(g, false, 0, 5.5f);
            g.Run("click Bn_GiveUp", "wait 2");
            Assert.Equal(Vector3.zero, At(g, "Panel_Result"));
            Assert.False(Active(g, "Result_Win"));
            Assert.True(Active(g, "Result_Lose"));
            // Three asked and none right; the loss pays no gold and leaves Stage_199 at -1.
            Assert.Equal("3\n0\n0%", Text(g, "Label_QuestionResult"));
            Assert.Equal(new[] { "0", "-1" }, new[] { "MyGold", "Stage_199" }.Select(g.Pref));
        }
    }

    [Fact]
    public void EndlessRunPaysPerRightAnswerAndTheAdDoublesIt()
    {
        using (Game g = Battle(100000))
        {
            Assert.Equal("Lv.?? Orc warrior", Text(g, "Label_Top_MonsterInfo"));
            Answer(g, true, 0, 2.1f);
            // One right answer fells the monster and leaves a grave; the next monster's box
            // appears only with the next question, at full HP.
            Assert.True(Active(g, "MonsterGrave"));
            Assert.False(Active(g, "MonsterBox"));
            WaitQuestion(g);
            Assert.True(Active(g, "MonsterBox"));
            Assert.Equal(g.Get<UiGauge>("Gauge_HpMonster")._maxValue, Hp(g, "Gauge_HpMonster"));
            Answer(g, true);
            Answer(g, false, 0, 5.5f);
            Assert.Equal(0, Hp(g, "Gauge_HpHero"));
            Assert.Equal(Vector3.zero, At(g, "Panel_Result"));
            Assert.Equal("2", Text(g, "Label_QuestionResultInfinity"));
            // Two right answers pay 10 gold each and set the best score to 2, a new record; the
            // win buttons stay hidden.
            Assert.Equal(new[] { "20", "2" }, new[] { "MyGold", "Stage_100000_Score" }.Select(g.Pref));
            Assert.True(Active(g, "Label_FxNewRecord"));
            Assert.False(Active(g, "BnGroup_Win"));
            // The ad doubles the payout once: gold 40, the label shows base and bonus, and the
            // button hides.
            g.Run("click Bn_SeeAdsGoldDouble");
            Assert.Equal("40", g.Pref("MyGold"));
            Assert.Equal("20 (+20)", Text(g, "Label_GoldReward"));
            Assert.False(Active(g, "Bn_SeeAdsGoldDouble"));
        }
    }

    [Fact]
    public void EndlessShieldKeepsTheRunAndNoScoreKeepsTheRecord()
    {
        using (Game g = Battle(100000, 2))
        {
            // The stored best of 2 is set before the run; hero 2's shield then absorbs the first
            // miss, leaving HP at max.
            PlayerPrefs.SetInt("Stage_100000_Score", 2);
            Answer(g, false);
            Assert.Equal(g.Get<UiGauge>("Gauge_HpHero")._maxValue, Hp(g, "Gauge_HpHero"));
            Answer(g, false, 0, 5.5f);
            Assert.Equal(Vector3.zero, At(g, "Panel_Result"));
            // A run with no right answers pays nothing, offers no ad and leaves the record at 2.
            Assert.Equal("0", Text(g, "Label_GoldReward"));
            Assert.False(Active(g, "Bn_SeeAdsGoldDouble"));
            Assert.False(Active(g, "Label_FxNewRecord"));
            Assert.Equal(new[] { "0", "2" }, new[] { "MyGold", "Stage_100000_Score" }.Select(g.Pref));
        }
    }

    [Fact]
    public void NextStagePreviewsItsWordsAndStartsWithOneLessEnergy()
    {
        using (Game g = FromLobby(200))
        {
            // At Lv.200 one right answer wins stage 0.
            Answer(g, true, 0, 6.5f);
            g.Run("click Bn_GoNext", "wait 1");
            Assert.Equal(Vector3.zero, At(g, "Panel_NextStageInfo"));
            WordDataLoad words = WordDataLoad._wordDataLoad;
            // The preview lists stage 1's words, ids 5 to 9, each Korean entry followed by a blank
            // line.
            Assert.Equal(string.Concat(Enumerable.Range(5, 5).Select(w => words._wordDataDbKr[w] + "\n\n")), Text(g, "Label_QuestWordJp"));
            Assert.Equal(new[] { 5, 6, 7, 8, 9 }, Enumerable.Range(0, 5).Select(i => g.Get<WordStats>("WordStats_" + i)._wordNum));
            // send calls BookmarkWord on WordStats_0, which opens the bookmark popup.
            g.Run("send WordStats_0 BookmarkWord");
            Assert.True(Active(g, "Popup_SetBookmark"));
            g.Run("click Bn_StartNext", "wait 1");
            Assert.Equal("Scene: Main", g.Run("scene").Trim());
            // Starting the next stage writes its number and word range and spends one energy,
            // leaving 3.
            Assert.Equal(new[] { "1", "5", "9", "3" }, new[] { "SelectStageNum", "MinWordNum", "MaxWordNum", "UserAp" }.Select(g.Pref));
            Assert.Equal("Lv.2 Orc gladiator", Text(g, "Label_Top_MonsterInfo"));
        }
    }

    [Fact]
    public void PauseRetryRatingPromptLobbyAndQuit()
    {
        using (Game g = Battle(3, 0, 200))
        {
            // The back key pauses: the answer timer stalls until it resumes.
            WaitQuestion(g);
            g.Run("back", "wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(Vector3.zero, At(g, "Panel_Pause"));
            // While paused the timer's fill stays put over 5 s; after back resumes play, half a
            // second lowers it.
            float fill = g.Get<Timer_SendMessage>("Gauge_AnswerTimer")._gaugeFillAmount;
            g.Run("wait 5");
            Assert.Equal(fill, g.Get<Timer_SendMessage>("Gauge_AnswerTimer")._gaugeFillAmount);
            g.Run("back", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(g.Get<Timer_SendMessage>("Gauge_AnswerTimer")._gaugeFillAmount < fill);

            // Stage index 3 won: the rating prompt opens and is remembered.
            Answer(g, true, 0, 6.5f);
            Assert.Equal(Vector3.zero, At(g, "Panel_RatePopup"));
            Assert.True(SystemMgr._systemMgr._rateIt);
            Assert.Equal("1", g.Pref("RateIt"));
            // Run returns the output, which holds the line Application.OpenURL writes.
            Assert.Contains("OpenURL: market://details?id=com.ralrorio.kworddungeon", g.Run("click Bn_Rate"));

            // Retry needs energy; it spends one and reloads the stage, where the prompt stays shut.
            PlayerPrefs.SetInt("UserAp", 0);
            g.Run("click Bn_Retry", "wait 1");
            Assert.Equal("You don't have enough energy", Text(g, "LabelWarningMessage"));
            // Reloading Main has to create a new SystemMgr instance.
            SystemMgr first = SystemMgr._systemMgr;
            PlayerPrefs.SetInt("UserAp", 1);
            g.Run("click Bn_Retry", "wait 1");
            Assert.NotSame(first, SystemMgr._systemMgr);
            Assert.Equal("0", g.Pref("UserAp"));
            Answer(g, true, 0, 6.5f);
            // RateIt is remembered, so the second win keeps the prompt shut.
            Assert.Equal(new Vector3(-1500, 0, 0), At(g, "Panel_RatePopup"));

            g.Run("click Bn_GoIntro", "wait 1");
            Assert.Equal("Scene: Intro", g.Run("scene").Trim());
            // Enter boots Main straight from Intro.
            Enter(3);
            g.Run("click Bn_Pause", "wait 1", "click Bn_Quit");
            // Quit from the pause menu sets the player's quit flag and restores timeScale to 1.
            Assert.True(g.Player.Quit);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
