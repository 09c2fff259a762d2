using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine.UI;
using Xunit;

// the scenes share Static, Random and the spawned objects: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scenes with the example's Host, against the scores server stand-in started once on a loopback port.
public static class Play
{
    // Right, Left, Down, Up: each one's opposite is its index ^ 1
    public static readonly (string name, int row, int col)[] directions = { ("Right", 0, 1), ("Left", 0, -1), ("Down", 1, 0), ("Up", -1, 0) };
    private static WebApplication server;

    public static Host scene(int index)
    {
        if (server == null)
        {
            // Port 0 lets the system pick a free port; Urls gives the chosen one only once the
            // server has started.
            server = ScoresServer.build(new[] { "--urls", "http://127.0.0.1:0" });
            // Waited on, so the endpoints are read after the server is bound.
            server.StartAsync().Wait();
            Static.endpointGetScores = server.Urls.First() + "/scores/get";
            Static.endpointSaveScore = server.Urls.First() + "/scores/save";
        }
        return new Host(index);
    }

    public static string[] board(Host host)
    {
        // In the game scene the first eight screen lines are the board rows.
        return host.screen().Split('\n').Take(8).ToArray();
    }

    // what the board shows at a cell; '|' beyond its border
    public static char at(Host host, int row, int col)
    {
        // Board rows and columns run from 0 to 7.
        return row < 0 || col < 0 || row > 7 || col > 7 ? '|' : board(host)[row][col];
    }

    public static (int row, int col) indiana(Host host)
    {
        string[] rows = board(host);
        // FindIndex gives -1 when no 'I' is shown, and then rows[row] throws.
        int row = Array.FindIndex(rows, r => r.Contains('I'));
        return (row, rows[row].IndexOf('I'));
    }

    // a direction in which Indiana has one of `next` beside him, and one of `beyond` past that where it is given
    public static (string name, int row, int col)? toward(Host host, string next, string beyond = null)
    {
        (int row, int col) = indiana(host);
        foreach ((string name, int row, int col) d in directions)
        {
            if (next.Contains(at(host, row + d.row, col + d.col)) && (beyond == null || beyond.Contains(at(host, row + 2 * d.row, col + 2 * d.col))))
            {
                return d;
            }
        }
        return null;
    }

    // a new game on a random map that has what `toward` looks for
    public static (Host host, (string name, int row, int col) direction) game(string next, string beyond = null)
    {
        // Maps are random; after 10000 without the wanted cells the test fails.
        for (int tries = 0; tries < 10000; tries++)
        {
            Host host = scene(1);
            (string name, int row, int col)? direction = toward(host, next, beyond);
            if (direction != null)
            {
                return (host, direction.Value);
            }
        }
        throw new Exception("no map has " + next + " beside Indiana");
    }

    public static void click(Host host, params string[] buttons)
    {
        foreach (string button in buttons)
        {
            // The button is the message, so an unknown button fails the test by name.
            Assert.True(host.click(button), button);
        }
    }

    public static string text(UnityEngine.GameObject shown)
    {
        return shown.GetComponent<Text>().text;
    }
}
