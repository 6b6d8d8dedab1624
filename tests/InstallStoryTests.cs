/*
 * Checks what the first launches leave behind: the save keys written on install, the word-data
 * update step on later launches against a server folder, and the ten-line opening story that leads
 * to the lobby. Each test creates its own Game, and game.Launch restarts the player on the same
 * save folder to act as a later launch.
 */
using System.Linq;
using System.IO;
using Xunit;

public class InstallStoryTests
{
    [Fact]
    public void FirstLaunchCreatesTheSaveAndPlaysTheStory()
    {
        using (Game game = new Game())
        {
            game.Run("wait 1");
            Assert.Equal("Scene: Story", game.Run("scene").Trim());
            Assert.StartsWith("<?xml", game.Pref("WordData"));
            Assert.Equal(new[] { "0", "-1", "0", "0", "0", "-1" },
                new[] { "Stage_0", "Stage_1", "Stage_50", "Stage_100", "Stage_150", "Stage_499" }.Select(game.Pref));
            Assert.Equal(new[] { "1", "0", "0", "5", "0" }, new[] { "Hero_0", "Hero_1", "SelectHero", "UserAp", "DailyAchieve4" }.Select(game.Pref));
            Assert.Matches("^Player\\d{5,8}$", game.Pref("UserId"));
            Assert.Equal("1", game.Pref("Install"));
        }
    }

    [Fact]
    public void LaterLaunchesUpdateTheWordDataOnlyForANewerVersion()
    {
        // A separate server folder keeps the shared stub files untouched; it holds only the two
        // word-data files written below and is deleted after the game is disposed.
        string server = Path.Combine(Path.GetTempPath(), "game-server-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(server);
        using (Game game = new Game())
        {
            game.Run("wait 1");
            Assert.Equal("1", game.Pref("WordDataVersion"));

            string newer = File.ReadAllText(Path.Combine(Game.Server, "LoadData_KWDD.txt")).Replace("English=\"apple\"", "English=\"an apple\"");
            // The version file says 2 against the stored 1, so this launch downloads the altered
            // word data and stores version 2.
            File.WriteAllText(Path.Combine(server, "LoadData_KWDV.txt"), "<?xml version=\"1.0\"?>_2");
            File.WriteAllText(Path.Combine(server, "LoadData_KWDD.txt"), newer);
            game.Launch(server);
            Assert.Contains("Need Update", game.Run("wait 1"));
            Assert.Equal("2", game.Pref("WordDataVersion"));
            Assert.Equal(newer, game.Pref("WordData"));
            Assert.Equal("Scene: Intro", game.Run("scene").Trim());

            // The same version, then an unreadable one, then none at all: the stored data stays.
            game.Launch(server);
            Assert.Contains("Last Version", game.Run("wait 1"));
            // Neither an unreadable version file nor a missing one may replace the stored version
            // 2 data, and the lobby is still reached after each.
            File.WriteAllText(Path.Combine(server, "LoadData_KWDV.txt"), "version 3");
            game.Launch(server);
            game.Run("wait 1");
            File.Delete(Path.Combine(server, "LoadData_KWDV.txt"));
            game.Launch(server);
            game.Run("wait 1");
            Assert.Equal("2", game.Pref("WordDataVersion"));
            Assert.Equal(newer, game.Pref("WordData"));
            Assert.Equal("Scene: Intro", game.Run("scene").Trim());
        }
        Directory.Delete(server, true);
    }

    [Fact]
    public void StoryShowsTenLinesEachAfterNextThenTheLobby()
    {
        using (Game game = new Game())
        {
            // The story gets two seconds to begin; each line then gets 1.5 seconds before its Next
            // button is checked, and the button hides again on its click.
            game.Run("wait 2");
            var lines = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 10; i++)
            {
                game.Run("wait 1.5");
                Assert.True(game.Obj("Bn_DialogNext").activeInHierarchy);
                lines.Add(game.Get<UILabel>("Label_DialogText").text);
                game.Run("click Bn_DialogNext");
                Assert.False(game.Obj("Bn_DialogNext").activeInHierarchy);
            }
            Assert.Equal(10, lines.Distinct().Count());
            Assert.Equal("I'm a great hero!", lines[0]);
            game.Run("wait 1");
            Assert.Equal("Scene: Intro", game.Run("scene").Trim());
        }
    }
}
