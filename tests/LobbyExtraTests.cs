/*
 * Exercises the lobby's side features through Game.InLobby: the mailbox, the mini game, the letter
 * lesson, options, the word-audio download, leaderboards, the back key and small scene helpers.
 * Each test starts from a second launch, so the lobby is reached without the story, and Relaunch
 * restarts on the same save to check what was kept. Checks read labels, sprite names, positions
 * and PlayerPrefs values written by the game, and any engine error fails the test when the game is
 * disposed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyExtraTests
{
    static string Label(Game g, string name) { return g.Get<UILabel>(name).text; }
    /// <summary>
    /// A missing object and one under an inactive parent both count as not shown.
    /// </summary>
    static bool Active(Game g, string name) { return g.Obj(name) != null && g.Obj(name).activeInHierarchy; }

    static void Relaunch(Game g, RuntimePlatform platform = RuntimePlatform.Android)
    {
        g.Launch(null, platform);
        g.Run("wait 1");
    }

    [Fact]
    public void MailboxListsPostsAndPaysEachOnce()
    {
        using (Game g = Game.InLobby())
        {
            Assert.True(Active(g, "Bn_PostIcon"));
            Assert.Equal("[Welcome]", Label(g, "PostItem_0/Label_ItemName"));
            Assert.Equal("1,000", Label(g, "PostItem_0/Label_Reward"));
            Assert.True(Active(g, "PostItem_0/Icon_Reward_1"));
            Assert.Null(g.Obj("PostItem_3"));
            // Clicking the first post twice pays it once; the three posts together add 1,000 gold,
            // 5 rubies and 3 energy to the starting 0, 0 and 5.
            g.Run("click PostItem_0", "click PostItem_0", "click PostItem_1", "click PostItem_2");
            Assert.Equal("1000", g.Pref("MyGold"));
            Assert.Equal("5", g.Pref("MyRuby"));
            Assert.Equal("8", g.Pref("UserAp"));
            Assert.Equal("Window_05", g.Get<UISprite>("PostItem_0").spriteName);
            Assert.False(Active(g, "PostItem_0/Bn_GetReward"));
            Assert.False(Active(g, "Bn_PostIcon"));
            // Claimed posts are gone on the next launch and the mailbox icon stays hidden.
            Relaunch(g);
            Assert.Null(g.Obj("PostItem_0"));
            Assert.False(Active(g, "Bn_PostIcon"));
        }
    }

    [Fact]
    public void MailboxUserPostsVersionNoticeAndMissingFile()
    {
        using (Game g = Game.InLobby())
        {
            // The id is saved before the launch so a post for this user appears as the fourth
            // item; the version is set after the launch but before the wait, so the store-version
            // notice shows for 0.9 on Android.
            PlayerPrefs.SetString("UserId", "Player000011");
            g.Launch();
            Application.version = "0.9";
            g.Run("wait 1");
            Assert.Contains("version in the store", Label(g, "LabelInfoMessage"));
            g.Run("click PostItem_3");
            Assert.Equal("500", g.Pref("MyGold"));

            // Under the Windows editor the same old version brings no notice.
            g.Launch(null, RuntimePlatform.WindowsEditor);
            Application.version = "0.9";
            g.Run("wait 3");
            Assert.DoesNotContain("version", Label(g, "LabelInfoMessage"));

            // A server folder with no files leaves the mailbox empty and its icon hidden.
            string empty = Directory.CreateDirectory(Path.Combine(g.Data, "empty")).FullName;
            g.Launch(empty);
            g.Run("wait 1");
            Assert.Null(g.Obj("PostItem_0"));
            Assert.False(Active(g, "Bn_PostIcon"));
        }
    }

    [Fact]
    public void MiniGameCountsStrikesAndPaysOnDeath()
    {
        using (Game g = Game.InLobby())
        {
            // Three seconds let a monster appear; a strike by the attack box removes it within 1.2
            // seconds, and the second strike plays the Attack_b animation.
            g.Run("click Bn_MiniGame", "click Bn_MiniGameStart", "wait 3");
            GameObject struck = g.Obj("MiniGame_Monster(Clone)");
            g.Run("trigger MiniGame_HeroAttack MiniGame_Monster(Clone)", "wait 1.2");
            Assert.True(struck == null);
            g.Run("trigger MiniGame_HeroAttack MiniGame_Monster(Clone)", "wait 1.2");
            Assert.Equal("2", Label(g, "Label_MonDeathCount"));
            Assert.Equal("Attack_b", g.Get<Animator>("MiniGame_Hero").state);
            // A monster touching the hero's body ends the round: monsters are cleared, the hero
            // hides, and the two strikes pay 2 gold and become the new best score with the
            // high-score effect.
            g.Run("trigger MiniGame_HeroBody MiniGame_Monster(Clone)", "wait 1.2");
            Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
            Assert.False(Active(g, "MiniGame_Hero"));
            Assert.Equal("2", Label(g, "MiniGame_Reward"));
            Assert.Equal("2", g.Pref("MyGold"));
            Assert.Equal("2", g.Pref("MiniGame_0"));
            Assert.True(Active(g, "Fx_HighScore"));
            // Two seconds later the best score label updates and the start button and hero are
            // back for another round.
            g.Run("wait 2");
            Assert.Equal("High Score\n2", Label(g, "Label_MiniGameBestScore"));
            Assert.True(Active(g, "Bn_MiniGameStart") && Active(g, "MiniGame_Hero"));
        }
    }

    [Fact]
    public void MiniGameSidesTurnsAndScoreRules()
    {
        using (Game g = Game.InLobby())
        {
            // Turning left mirrors the hero with an x scale of -1.
            g.Run("click Bn_MiniGame", "click Bn_HeroTurnLeft");
            Assert.Equal(-1f, g.Obj("MiniGame_Hero").transform.localScale.x);
            // Twenty seconds spawn between 19 and 25 monsters, mirrored on both sides, the first
            // at height 85.
            g.Run("click Bn_HeroTurnRight", "click Bn_MiniGameStart", "wait 20");
            GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
            Assert.InRange(monsters.Length, 19, 25);
            Assert.Contains(monsters, m => m.transform.localScale.x < 0);
            Assert.Contains(monsters, m => m.transform.localScale.x > 0);
            Assert.Equal(new Vector3(0, 85, 0), monsters[0].transform.localPosition);

            // One strike does not beat the starting high score of 1, but still pays.
            g.Run("trigger MiniGame_HeroAttack MiniGame_Monster(Clone)", "trigger MiniGame_HeroBody MiniGame_Monster(Clone)", "wait 1.2");
            Assert.Equal("1", g.Pref("MiniGame_0"));
            Assert.Equal("1", g.Pref("MyGold"));
            Assert.False(Active(g, "Fx_HighScore"));
            // A body trigger from the hero's own attack box is not a death, so the hero stays
            // shown.
            g.Run("wait 2", "click Bn_MiniGameStart", "trigger MiniGame_HeroBody MiniGame_HeroAttack");
            Assert.True(Active(g, "MiniGame_Hero"));
            // A round ended with no strikes hides the reward label and adds no gold.
            g.Run("wait 1.2", "trigger MiniGame_HeroBody MiniGame_Monster(Clone)", "wait 1.2");
            Assert.False(Active(g, "MiniGame_Reward"));
            Assert.Equal("1", g.Pref("MyGold"));
        }
    }

    [Fact]
    public void HangulLessonShowsFortyLettersAndHidesArrowOnceSeen()
    {
        using (Game g = Game.InLobby())
        {
            // The lesson builds forty blocks; each block's ObjectLink holds its letter label first
            // and its romanization label second.
            GameObject[] blocks = Engine.Live().Where(o => o.name == "PreLesson_ItemBlock(Clone)").ToArray();
            Assert.Equal(40, blocks.Length);
            string[] first = blocks[0].GetComponent<ObjectLink>()._object.Select(o => o.GetComponent<UILabel>().text).ToArray();
            Assert.Equal(new[] { "ㄱ", "[ k ]" }, first);
            Assert.Equal("[ tch ]", blocks[18].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>().text);
            Assert.Equal("ㅣ", blocks[39].GetComponent<ObjectLink>()._object[0].GetComponent<UILabel>().text);
            // Block 19 is expected at (-210, -570), 100 below the vowel title's y of -470.
            Assert.Equal(new Vector3(-210, -570, 0), blocks[19].transform.localPosition);
            Assert.Equal(new Vector3(0, -470, 0), g.Obj("Box_VowelTitle").transform.localPosition);
            Assert.True(Active(g, "Icon_PreLessonArrow"));
            // Opening the lesson once hides the arrow, and the hidden state survives a relaunch.
            g.Run("click Bn_PreLesson");
            Assert.False(Active(g, "Icon_PreLessonArrow"));
            Relaunch(g);
            Assert.False(Active(g, "Icon_PreLessonArrow"));
        }
    }

    [Fact]
    public void OptionsVersionRomanizationLanguageLinksQualityAndDataSave()
    {
        using (Game g = Game.InLobby())
        {
            Assert.Equal("Build Versions : 1.0", Label(g, "Label_BuildVersions"));
            // Romanization starts at 1, and one click turns it to 0 with its check mark hidden.
            Assert.Equal("1", g.Pref("Romanization"));
            g.Run("click Bn_Romanization");
            Assert.Equal("0", g.Pref("Romanization"));
            Assert.False(Active(g, "CheckMark_Romanization"));
            Assert.Equal("Options", Label(g, "Label_OptionTitle"));
            // The language buttons relabel the option texts at once, without a relaunch.
            g.Run("click Bn_LanguageKr");
            Assert.Equal("설정", Label(g, "Label_OptionTitle"));
            Assert.Equal("그래픽 품질", Label(g, "Label_OptionQuality"));
            g.Run("click Bn_LanguageEn");
            Assert.Equal("Romanization", Label(g, "Label_OptionRomanization"));
            // Back from a battle, the lobby's buttons reach the LanguageDataLoad kept from the first one.
            g.Run("click Bn_Stage_0", "click Bn_StartStage", "wait 3", "click Bn_Pause", "wait 1", "click Bn_PauseGoIntro", "wait 3", "click Bn_LanguageKr");
            Assert.Equal("설정", Label(g, "Label_OptionTitle"));
            // Both buttons open their links through Application.OpenURL, which the player prints
            // as OpenURL lines.
            string links = g.Run("click Bn_Credits", "click Bn_MoreGame");
            Assert.Contains("OpenURL: mailto:support@studio.example?subject=%5BTo%20RalroRio%5D..&body=", links);
            Assert.Contains("OpenURL: market://search?q=pub:RalroRio Studio", links);
            // High quality sets 60 frames per second; low sets 30 with vertical sync off.
            g.Run("click Bn_QualityHigh");
            Assert.Equal(60, Application.targetFrameRate);
            g.Run("click Bn_QualityLow");
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
            g.Run("click Bn_GameDataSave");
            Assert.Equal("Scene: GameDataSave", g.Run("scene").Trim());
        }
    }

    [Fact]
    public void RomanizationAndLanguageAreKeptAndOnlyZeroOrOneToggles()
    {
        using (Game g = Game.InLobby())
        {
            // Both choices are saved, so a relaunch shows Romanization 0 and the Korean option
            // title.
            g.Run("click Bn_Romanization", "click Bn_LanguageKr");
            Relaunch(g);
            Assert.Equal("0", g.Pref("Romanization"));
            Assert.Equal("설정", Label(g, "Label_OptionTitle"));
            Assert.False(Active(g, "CheckMark_Romanization"));
            // A stored value other than 0 or 1 is left as it is by the toggle and shows no check
            // mark.
            PlayerPrefs.SetInt("Romanization", 2);
            g.Run("click Bn_Romanization");
            Assert.Equal("2", g.Pref("Romanization"));
            Assert.False(Active(g, "CheckMark_Romanization"));
        }
    }

    /// <summary>
    /// Each platform saves the bundle in its own place under the save folder: directly on Android,
    /// under Documents on iPhone and under StreamingAssets in the editor.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, "")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Documents")]
    [InlineData(RuntimePlatform.WindowsEditor, "StreamingAssets")]
    public void WordAudioDownloadSavesBundleAndHidesButton(RuntimePlatform platform, string folder)
    {
        using (Game g = Game.InLobby(platform))
        {
            g.Run("click Bn_AssetDown", "click Bn_StartDown");
            // The saved bundle must match the text of the server's bundle_wordaudio file.
            Assert.Equal(File.ReadAllText(Path.Combine(Game.Server, "bundle_wordaudio")), File.ReadAllText(Path.Combine(g.Data, folder, "Bundle_WordAudio")));
            Assert.Equal("1", g.Pref("WordAudioInstall"));
            Assert.Equal("Done", Label(g, "Label_AssetDownRate"));
            Assert.Equal(1f, g.Get<UISprite>("Gauge_AssetDownRate").fillAmount);
            // A finished download hides both download buttons and leaves the close button;
            // WordAudioInstall 1 keeps the download button hidden after a relaunch.
            Assert.False(Active(g, "Bn_AssetDown") || Active(g, "Bn_StartDown"));
            Assert.True(Active(g, "Bn_Close_AssetDown"));
            Relaunch(g, platform);
            Assert.False(Active(g, "Bn_AssetDown"));
        }
    }

    [Fact]
    public void WordAudioErrorOffersRetryAndSavedBundleLoads()
    {
        using (Game g = Game.InLobby())
        {
            AssetBundleLoadMgr load = AssetBundleLoadMgr._assetBundleLoadMgr;
            // No bundle is loaded before the download, so the lookup returns null.
            Assert.Null(load.LoadedAssetBundleAudio("Bundle_WordAudio", "WordAudio_7"));
            // An empty server folder makes the download fail: the start button's collider is
            // enabled again with its sprite's green channel at 1, the gauge and rate label hide,
            // and nothing is marked installed.
            Engine.ServerFolder = Directory.CreateDirectory(Path.Combine(g.Data, "empty")).FullName;
            g.Run("click Bn_AssetDown", "click Bn_StartDown");
            Assert.Equal("Download Error", Label(g, "Label_AssetDownRate"));
            Assert.True(Active(g, "Bn_StartDown") && Active(g, "Bn_AssetDown") && Active(g, "Bn_Close_AssetDown"));
            Assert.True(g.Get<BoxCollider>("Bn_StartDown").enabled);
            Assert.Equal(1f, g.Get<UISprite>("Bn_StartDown").color.g);
            Assert.False(Active(g, "Gauge_AssetDownRate") || Active(g, "Label_AssetDownRate"));
            Assert.Null(g.Pref("WordAudioInstall"));
            // A file that is no bundle is an error too.
            File.WriteAllText(Path.Combine(Engine.ServerFolder, "bundle_wordaudio"), "not a bundle");
            g.Run("click Bn_StartDown");
            Assert.True(Active(g, "Bn_Close_AssetDown") && g.Get<BoxCollider>("Bn_StartDown").enabled);
            Assert.Null(g.Pref("WordAudioInstall"));

            // With the stub server back, a retry succeeds and the loader finds WordAudio_7 and
            // WordAudio_1004 by name but not WordAudio_1005.
            Engine.ServerFolder = Game.Server;
            g.Run("click Bn_StartDown");
            Assert.Equal("WordAudio_7", load.LoadedAssetBundleAudio("Bundle_WordAudio", "WordAudio_7").name);
            Assert.Equal("WordAudio_1004", load.LoadedAssetBundleAudio("Bundle_WordAudio", "WordAudio_1004").name);
            Assert.Null(load.LoadedAssetBundleAudio("Bundle_WordAudio", "WordAudio_1005"));
        }
    }

    [Fact]
    public void LeaderboardsConnectSubmitAndAchievements()
    {
        using (Game g = Game.InLobby())
        {
            // The connect button toggles the connection, and its second click prints a disconnect
            // message.
            g.Run("click Bn_GooglePlayConnect");
            Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
            Assert.Contains("Disconnecting", g.Run("click Bn_GooglePlayConnect"));
            Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
            // Opening the leaderboards connects again and submits the saved endless scores, so
            // only the b and d boards, whose scores were set, are listed.
            PlayerPrefs.SetInt("Stage_100001_Score", 25);
            PlayerPrefs.SetInt("Stage_100003_Score", 7);
            string shown = g.Run("click Bn_Leaderboard");
            Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
            Assert.Contains("Leaderboard leaderboard_endless_b: 25", shown);
            Assert.Contains("Leaderboard leaderboard_endless_d: 7", shown);
            Assert.DoesNotContain("endless_a", shown);
            g.Run("click Bn_ReportAchievement");
            Assert.Contains("Achievements: achievement_clear_dungeon_1_floor", g.Run("click Bn_Achievements"));
        }
    }

    [Fact]
    public void BackKeyClosesStageInfoThenScreenThenOpensPause()
    {
        using (Game g = Game.InLobby())
        {
            // With the hero list and stage info both open, the first back closes only stage info,
            // sending its spring target to y 1500.
            g.Run("click Bn_Hero", "click Bn_Stage_0", "back");
            Assert.Equal(new Vector3(0, 1500, 0), g.Get<SpringPosition>("Panel_StageInfo").target);
            Assert.Equal(Vector3.zero, g.Get<SpringPosition>("Panel_HeroList").target);
            g.Run("back");
            Assert.Equal(new Vector3(1500, 0, 0), g.Get<SpringPosition>("Panel_HeroList").target);
            // With no panel left, back opens the pause panel at the centre, and one more back
            // leaves the state at Main.
            g.Run("back", "wait 1");
            Assert.Equal(Vector3.zero, g.Obj("Panel_Pause").transform.localPosition);
            g.Run("back");
            Assert.Equal(BackKeyMgr.GameState.Main, BackKeyMgr._backKeyMgr._gameState);
        }
    }

    [Fact]
    public void BackKeyPopupOrderMiniGamePlayAndOtherPlatforms()
    {
        using (Game g = Game.InLobby())
        {
            PlayerPrefs.SetInt("MyGold", 100000);
            Relaunch(g);
            // The first back closes the new-hero popup while the post panel stays; the second
            // closes the post panel while stage info stays open.
            g.Run("click BnHeroSelect_2", "click BnHeroSelect_1", "click Bn_BuyHero", "click Bn_PostIcon", "click Bn_Stage_0", "back");
            Assert.False(Active(g, "Popup_NewHeroGet"));
            Assert.Equal(Vector3.zero, g.Get<SpringPosition>("Panel_Post").target);
            g.Run("back");
            Assert.Equal(new Vector3(0, 1500, 0), g.Get<SpringPosition>("Panel_Post").target);
            Assert.Equal(Vector3.zero, g.Get<SpringPosition>("Panel_StageInfo").target);
            // Closing the buy popup by back does not start the pause panel's spring.
            g.Run("click Bn_Close_StageInfo", "click BnHeroSelect_3", "back");
            Assert.False(Active(g, "PopupHeroBuy"));
            Assert.False(g.Get<SpringPosition>("Panel_Pause").enabled);

            // During a mini-game round back keeps the mini-game panel open and the state stays
            // MiniGamePlay.
            g.Run("click Bn_MiniGame", "click Bn_MiniGameStart", "back");
            Assert.Equal(Vector3.zero, g.Get<SpringPosition>("Panel_MiniGame").target);
            Assert.Equal(BackKeyMgr.GameState.MiniGamePlay, BackKeyMgr._backKeyMgr._gameState);

            // On the Windows editor back does not open the pause panel, which stays at y 1500.
            Relaunch(g, RuntimePlatform.WindowsEditor);
            g.Run("back", "wait 1");
            Assert.Equal(new Vector3(0, 1500, 0), g.Obj("Panel_Pause").transform.localPosition);
        }
    }

    [Fact]
    public void SceneHelpersMoveHideKeepAndCamera()
    {
        using (Game g = Game.InLobby())
        {
            Assert.Equal("Walk", g.Get<Animator>("Bg_Orc").state);
            // The orc's x is sampled every 0.1 seconds until it stops changing, which marks its
            // turning point between 200 and 204.
            float Orc() { return g.Obj("Bg_Orc").transform.localPosition.x; }
            float turn = Orc();
            for (int i = 0; i < 40; i++)
            {
                g.Run("wait 0.1");
                if (Orc() == turn) break;
                turn = Orc();
            }
            Assert.InRange(turn, 200f, 204f);
            // It stands still for at least 0.7 seconds, then walks back towards smaller x.
            g.Run("wait 0.7");
            Assert.Equal(turn, Orc());
            g.Run("wait 0.5");
            Assert.True(Orc() < turn);

            float strip = g.Obj("Bg_TileLoop").transform.localPosition.x;
            // A second of scrolling moves the tile strip by about -2; a tile reaching the end is
            // put back at x 32, while another object entering the end trigger is not moved.
            g.Run("wait 1", "trigger Bg_TileEnd Bg_Tile_1", "trigger Bg_TileEnd MiniGame_HeroAttack");
            Assert.InRange(g.Obj("Bg_TileLoop").transform.localPosition.x - strip, -2.2f, -1.9f);
            Assert.Equal(new Vector3(32, 0, 0), g.Obj("Bg_Tile_1").transform.localPosition);
            Assert.Equal(Vector3.zero, g.Obj("MiniGame_HeroAttack").transform.localPosition);

            // The high-score effect hides itself within 1.6 seconds and keeps its tweens enabled
            // for the next showing.
            GameObject fx = g.Obj("Fx_HighScore");
            fx.SetActive(true);
            g.Run("wait 1.6");
            Assert.False(fx.activeSelf);
            Assert.True(fx.GetComponent<TweenAlpha>().enabled && fx.GetComponent<TweenPosition>().enabled);

            // The option click plays Sound_0, and the camera aspect of 0.5625 is 9 by 16.
            Assert.Contains("sound=Sound_0 playing", g.Run("click Bn_Option", "show Bn_Option"));
            Assert.Equal(0.5625f, g.Get<Camera>("Camera").aspect);
            // Leaving for the save scene keeps DontDestroyObj and drops the lobby's UIRoot.
            g.Run("click Bn_GameDataSave");
            Assert.NotNull(g.Obj("DontDestroyObj"));
            Assert.Null(g.Obj("UIRoot"));
        }
    }
}
