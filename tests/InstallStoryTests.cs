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
            Assert.Equal("-1", game.Pref("Stage_1"));
        }
    }
}
