// Does Unity's part for CodeRaider and no more: builds scene 0 (the menu) and scene 1 (the game) in code as their scene files would,
// calls each behaviour's Start and then its Update every frame, turns a button's name into a click and draws the screen as text.
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    // what the board shows for a sprite or for an object standing on a cell
    private static readonly Dictionary<string, char> symbols = new Dictionary<string, char>
    {
        { "indiana", 'I' }, { "coin", '$' }, { "snake", 'S' }, { "skeleton", 'K' },
        { "normal", '.' }, { "wall", '#' }, { "spikes", '^' }, { "trap", 'T' }, { "broken", '%' }, { "exit", 'E' }
    };

    /// <summary>
    /// Host relies on list order: the scene's main behaviour goes in first, so tests read
    /// behaviours[0] as the menu or the engine, and Start, Update and click all visit behaviours in
    /// this order.
    /// </summary>
    public readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    public bool ended;
    /// <summary>
    /// A scene load asked for during a frame is only recorded here and done at the start of the
    /// next frame; loading at once would clear behaviours while frame is still looping over it, and
    /// the foreach would throw.
    /// </summary>
    private int? nextScene;

    public Host(int scene)
    {
        // These hooks are static, so each new Host takes them over from the previous one.
        SceneManager.onLoad = index => nextScene = index;
        Application.onQuit = () => ended = true;
        load(scene);
    }

    private void load(int scene)
    {
        behaviours.Clear();
        // spawned is static and outlives a scene, so it is emptied here; otherwise the old scene's
        // objects would still be drawn on the new board.
        Object.spawned.Clear();
        if (scene == 0)
        {
            SceneManagerMenu menu = new GameObject("menu").AddComponent<SceneManagerMenu>();
            menu.buttons = new GameObject("buttons");
            menu.back = panel("back");
            menu.leaderboard = panel("leaderboard");
            menu.nameObject = text("names", string.Empty);
            menu.scoresObject = text("scores", string.Empty);
            behaviours.Add(menu);
        }
        else
        {
            GameEngine engine = new GameObject("game").AddComponent<GameEngine>();
            // row(k) puts its cells at y = -k, the coordinates that screen compares with the
            // positions of spawned objects.
            engine.row1 = row(0);
            engine.row2 = row(1);
            engine.row3 = row(2);
            engine.row4 = row(3);
            engine.row5 = row(4);
            engine.row6 = row(5);
            engine.row7 = row(6);
            engine.row8 = row(7);
            engine.normal = new Sprite { name = "normal" };
            engine.spikes = new Sprite { name = "spikes" };
            engine.broken = new Sprite { name = "broken" };
            engine.exit = new Sprite { name = "exit" };
            engine.trap = new Sprite { name = "trap" };
            engine.wall = new Sprite { name = "wall" };
            // These four are prototypes and are not in Object.spawned, so only their Instantiate
            // clones show on the board.
            engine.indiana = new GameObject("indiana");
            engine.coin = new GameObject("coin");
            engine.snake = new GameObject("snake");
            engine.skeleton = new GameObject("skeleton");
            engine.scoreObj = text("score", "0");
            engine.commandListObject = text("commands", string.Empty);
            // screen counts the hearts that are still active to print the lives left.
            engine.Heart1 = new GameObject("heart");
            engine.Heart2 = new GameObject("heart");
            engine.Heart3 = new GameObject("heart");
            engine.leadboardMenu = panel("leaderboard");
            behaviours.Add(engine);
            behaviours.Add(new GameObject("sceneManager").AddComponent<SceneManagerGame>());
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            call(behaviour, "Start");
        }
    }

    // eight cells of a grid row, each with a SpriteRenderer and its own position
    public static GameObject[] row(int index)
    {
        GameObject[] cells = new GameObject[8];
        for (int j = 0; j < cells.Length; j++)
        {
            cells[j] = new GameObject("cell");
            cells[j].AddComponent<SpriteRenderer>();
            // For example, row(2) puts cell 5 at (5, -2, 0).
            cells[j].transform.position = new Vector3(j, -index, 0);
        }
        return cells;
    }

    private static GameObject panel(string name)
    {
        GameObject panel = new GameObject(name);
        // Panels start hidden, and screen prints a panel's part only while it is active.
        panel.SetActive(false);
        return panel;
    }

    private static GameObject text(string name, string shown)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<Text>().text = shown;
        return text;
    }

    public static void call(MonoBehaviour behaviour, string method)
    {
        // Private methods are found too, as Unity calls Start and Update whatever their access; a
        // behaviour without the method gets null here, and the call does nothing.
        MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            found?.Invoke(behaviour, null);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the method is printed and swallowed, so the remaining
            // behaviours still get their call in the same frame.
            System.Console.Error.WriteLine(method + ": " + e.InnerException.Message);
        }
    }

    // a button's click: the public method of that name on one of the scene's behaviours; false where there is none
    public bool click(string button)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            // Only a public, parameterless method declared by the behaviour's own class counts as
            // a button, and the first behaviour in list order that has it takes the click.
            if (behaviour.GetType().GetMethod(button, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, System.Type.EmptyTypes) != null)
            {
                call(behaviour, button);
                return true;
            }
        }
        return false;
    }

    public void frame(float deltaTime)
    {
        if (nextScene != null)
        {
            // The new scene's Start has run by the time the Updates below reach it, so its first
            // Update comes in this same frame.
            load(nextScene.Value);
            nextScene = null;
        }
        // The whole elapsed time goes to this one frame, so frame(2) lets two seconds of game time
        // pass at once.
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in behaviours)
        {
            call(behaviour, "Update");
        }
    }

    public string screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (behaviour is SceneManagerMenu menu)
            {
                if (menu.buttons.activeSelf)
                {
                    screen.AppendLine("buttons: playButton challengeButton leaderboardButton quitButton");
                }
                if (menu.leaderboard.activeSelf)
                {
                    screen.AppendLine("LEADERBOARD");
                    string[] names = menu.nameObject.GetComponent<Text>().text.Split('\n');
                    string[] scores = menu.scoresObject.GetComponent<Text>().text.Split('\n');
                    // The last part of each split is what follows the final newline, so it is
                    // skipped: "1 a\n2 b\n" splits into three parts and gives two rows.
                    for (int k = 0; k < names.Length - 1 && k < scores.Length; k++)
                    {
                        screen.AppendLine(names[k].PadRight(30) + scores[k]);
                    }
                }
                if (menu.back.activeSelf)
                {
                    screen.AppendLine("button: backButton");
                }
            }
            if (behaviour is GameEngine engine)
            {
                foreach (GameObject[] cells in engine.grid)
                {
                    foreach (GameObject cell in cells)
                    {
                        Sprite sprite = cell.GetComponent<SpriteRenderer>().sprite;
                        // A cell with no sprite shows a blank, and a sprite name missing from
                        // symbols throws KeyNotFoundException.
                        char shown = sprite == null ? ' ' : symbols[sprite.name];
                        foreach (GameObject standing in Object.spawned)
                        {
                            // An object on the cell, matched by exact position, replaces its
                            // symbol unless Indiana is already shown there, so Indiana stays on
                            // top of anything later in spawned.
                            if (standing.transform.position.Equals(cell.transform.position) && shown != 'I')
                            {
                                shown = symbols[standing.name];
                            }
                        }
                        screen.Append(shown);
                    }
                    screen.AppendLine();
                }
                screen.AppendLine("I Indiana  $ coin  S snake  K skeleton  # wall  ^ spikes  T trap  % broken  E exit  . floor");
                int hearts = (engine.Heart1.activeSelf ? 1 : 0) + (engine.Heart2.activeSelf ? 1 : 0) + (engine.Heart3.activeSelf ? 1 : 0);
                screen.AppendLine("score: " + engine.scoreObj.GetComponent<Text>().text + "  hearts: " + hearts);
                screen.AppendLine("commands: " + engine.commandListObject.GetComponent<Text>().text.Replace('\n', ' '));
                screen.AppendLine("buttons: move|attack Right|Left|Up|Down Click, dynamiteClick, clearClick, runClick");
                if (engine.leadboardMenu.activeSelf)
                {
                    screen.AppendLine("GAME OVER: your score is saved; button: backToMenu");
                }
            }
        }
        return screen.ToString();
    }
}
