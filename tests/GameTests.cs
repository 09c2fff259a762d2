/*
 * Plays GameEngine through the example's Host. Play.game keeps building random game scenes until
 * the wanted cells lie beside Indiana. The test clicks buttons to queue commands, and each
 * frame(seconds) hands that much game time to the Updates before the test reads the text board.
 * The traces below show that a queued command takes effect once two seconds have passed, and that
 * it runs only after runClick.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void startPaintsEveryCellFromTheMapAndPutsIndianaOnTheStart()
    {
        Host host = Play.scene(1);
        // The engine's private map is read by reflection; behaviours[0] is the engine because Host
        // adds it first.
        CellType[,] map = (CellType[,])typeof(GameEngine).GetField("map", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.behaviours[0]);
        string symbols = "I.%T^#|KS$E"; // in the order of CellType
        string[] board = Play.board(host);

        for (int i = 0; i < 8; i++)
        {
            string expected = string.Empty;
            for (int j = 0; j < 8; j++)
            {
                // The map has a one-cell border around the 8 by 8 board, so board cell (i, j)
                // shows map[i + 1, j + 1].
                expected += symbols[(int)map[i + 1, j + 1]];
            }
            Assert.Equal(expected, board[i]);
        }
    }

    [Fact]
    public void buttonsQueueAndListCommandsAndClearEmptiesThem()
    {
        (Host host, var d) = Play.game(".%");
        GameEngine engine = (GameEngine)host.behaviours[0];
        (int, int) start = Play.indiana(host);
        Play.click(host, "move" + d.name + "Click", "attackUpClick", "dynamiteClick");
        Assert.Equal("move" + d.name + "()\nattackUp()\ndynamite()\n", Play.text(engine.commandListObject));

        Play.click(host, "clearClick", "runClick");
        // clearClick emptied the queue, so the run has nothing to do and Indiana has not moved
        // after two seconds.
        host.frame(2);

        Assert.Equal(string.Empty, Play.text(engine.commandListObject));
        Assert.Equal(start, Play.indiana(host));
    }

    [Fact]
    public void runMovesIndianaACellEveryTwoSecondsUntilAWallStopsHim()
    {
        (Host host, var d) = Play.game(".%", "#|");
        (int row, int col) = Play.indiana(host);
        Play.click(host, "move" + d.name + "Click", "move" + d.name + "Click", "runClick");

        // 1.5 s is not enough for a step; 0.5 s more makes two and he moves once; the next two
        // seconds try the wall and he stays.
        host.frame(1.5f);
        Assert.Equal((row, col), Play.indiana(host));
        host.frame(0.5f);
        Assert.Equal((row + d.row, col + d.col), Play.indiana(host));
        host.frame(2);
        Assert.Equal((row + d.row, col + d.col), Play.indiana(host));
    }

    [Fact]
    public void aCoinAddsAHundredAndATrapTakesALifeAndAHeart()
    {
        (Host host, var d) = Play.game("$");
        int objects = Object.spawned.Count;
        Play.click(host, "move" + d.name + "Click", "runClick");
        host.frame(2);
        Assert.Contains("score: 100  hearts: 3", host.screen());
        // The coin that was taken leaves Object.spawned.
        Assert.Equal(objects - 1, Object.spawned.Count);

        (host, d) = Play.game("T^");
        Play.click(host, "move" + d.name + "Click", "runClick");
        host.frame(2);
        Assert.Contains("score: 0  hearts: 2", host.screen());
    }

    [Fact]
    public void theExitGivesTheBonusAndANewMapWhereAnAttackRemovesAnEnemyBesideEvenOnceSteppedOn()
    {
        for (int tries = 0; tries < 1000; tries++)
        {
            (Host host, var d) = Play.game("E");
            Play.click(host, "move" + d.name + "Click", "runClick");
            host.frame(2);
            Assert.Contains("score: 1000  hearts: 3", host.screen());
            string shown = string.Concat(Play.board(host));
            // The new map shows exactly one Indiana, one snake and one skeleton.
            Assert.Equal((1, 1, 1), (shown.Count(c => c == 'I'), shown.Count(c => c == 'S'), shown.Count(c => c == 'K')));

            var enemy = Play.toward(host, "SK");
            if (enemy != null)
            {
                // stepping onto the enemy and back costs a life and leaves the enemy for the attack
                (int row, int col) = Play.indiana(host);
                // back is the opposite of the enemy's direction, by the index ^ 1 rule in
                // Play.directions.
                string name = enemy.Value.name, back = Play.directions[System.Array.IndexOf(Play.directions, enemy.Value) ^ 1].name;
                Play.click(host, "move" + name + "Click", "move" + back + "Click", "attack" + name + "Click", "move" + name + "Click", "runClick");
                // One command runs per two-second frame: step onto the enemy, step back, attack
                // it, then step onto the cleared cell.
                host.frame(2);
                host.frame(2);
                host.frame(2);
                Assert.Equal('.', Play.at(host, row + enemy.Value.row, col + enemy.Value.col));
                host.frame(2);
                Assert.Equal((row + enemy.Value.row, col + enemy.Value.col), Play.indiana(host));
                Assert.Contains("hearts: 2", host.screen());
                return;
            }
        }
        Assert.Fail("no new map had an enemy beside Indiana");
    }

    [Fact]
    public void losingTheLastLifeSavesTheScoreThatTheMenuThenShows()
    {
        (Host host, var d) = Play.game("T^");
        // Moving toward the trap and back five times steps onto it three times, and the three
        // hearts are lost over five frames.
        string back = Play.directions[System.Array.IndexOf(Play.directions, d) ^ 1].name;
        Play.click(host, "move" + d.name + "Click", "move" + back + "Click", "move" + d.name + "Click", "move" + back + "Click", "move" + d.name + "Click", "runClick");
        for (int k = 0; k < 5; k++)
        {
            host.frame(2);
        }
        Assert.Contains("hearts: 0", host.screen());
        Assert.Contains("GAME OVER", host.screen());

        host.click("backToMenu");
        // backToMenu only asks for the load; frame(0) carries it out, and the menu's Start fills
        // the leaderboard.
        host.frame(0);

        Assert.Contains(" CodeRaider", Play.text(((SceneManagerMenu)host.behaviours[0]).nameObject));
    }

    [Fact]
    public void commandsQueuedAfterARunWaitForRunClick()
    {
        (Host host, var d) = Play.game(".%", ".%");
        GameEngine engine = (GameEngine)host.behaviours[0];
        (int row, int col) = Play.indiana(host);
        Play.click(host, "attackUpClick", "attackDownClick", "runClick");
        host.frame(2);
        host.frame(2);
        host.frame(0);

        Play.click(host, "move" + d.name + "Click", "move" + d.name + "Click");
        // Five seconds pass, but the moves queued after that run stay listed and Indiana stays put
        // until runClick.
        host.frame(5);
        Assert.Equal("move" + d.name + "()\nmove" + d.name + "()\n", Play.text(engine.commandListObject));
        Assert.Equal((row, col), Play.indiana(host));

        Play.click(host, "runClick");
        host.frame(2);
        host.frame(2);
        // Two frames of two seconds carry out both moves.
        Assert.Equal((row + 2 * d.row, col + 2 * d.col), Play.indiana(host));
    }

    [Fact]
    public void dynamiteBlastsTheWallBesideIntoAFloorThatIndianaCanStepOn()
    {
        (Host host, var d) = Play.game("#");
        (int row, int col) = Play.indiana(host);
        // dynamite is given no direction, yet it turns the wall beside Indiana into floor within
        // one frame, and the move then steps onto it.
        Play.click(host, "dynamiteClick", "move" + d.name + "Click", "runClick");

        host.frame(2);
        Assert.Equal('.', Play.at(host, row + d.row, col + d.col));
        host.frame(2);
        Assert.Equal((row + d.row, col + d.col), Play.indiana(host));
    }
}
