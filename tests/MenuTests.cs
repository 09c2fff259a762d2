/*
 * Drives the menu scene through Host against the in-memory scores server that Play starts.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void leaderboardShowsTheSavedScoresHighestFirst()
    {
        // The first scene call starts the server and points Static's endpoints at it before the
        // scores are saved.
        Play.scene(0);
        Player lower = new Player("lower");
        // Scores this high stay among the ten the server returns, whatever other tests have saved
        // to it.
        lower.setScore(800000);
        DataManager.saveScore(lower);
        Player higher = new Player("higher");
        higher.setScore(900000);
        DataManager.saveScore(higher);

        // A fresh menu scene, whose Start reads the leaderboard with both new scores.
        SceneManagerMenu menu = (SceneManagerMenu)Play.scene(0).behaviours[0];

        Assert.StartsWith("1 higher\n2 lower\n", Play.text(menu.nameObject));
        Assert.StartsWith("900000\n800000\n", Play.text(menu.scoresObject));
    }

    [Fact]
    public void buttonsSwitchThePanelsLoadTheGameAndQuit()
    {
        Host host = Play.scene(0);
        SceneManagerMenu menu = (SceneManagerMenu)host.behaviours[0];
        host.click("leaderboardButton");
        Assert.Equal((false, true, true), (menu.buttons.activeSelf, menu.back.activeSelf, menu.leaderboard.activeSelf));
        host.click("backButton");
        Assert.Equal((true, false, false), (menu.buttons.activeSelf, menu.back.activeSelf, menu.leaderboard.activeSelf));

        foreach (string button in new[] { "playButton", "challengeButton" })
        {
            host = Play.scene(0);
            host.click(button);
            // The load asked for by the button happens on this frame.
            host.frame(0);
            Assert.IsType<GameEngine>(host.behaviours[0]);
        }

        host = Play.scene(0);
        host.click("quitButton");
        Assert.True(host.ended);
    }
}
