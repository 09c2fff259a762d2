/*
 * Runs one play session on an 8 by 8 board: the player queues moves, attacks and dynamite with
 * button clicks, and Update replays the queue one action every two seconds. setMap asks
 * MapRandomizer for a bordered CellType grid at the player's level, paints each scene tile from
 * it, and spawns Indiana, enemies and coins into objects, which uses the same indexes as map. map,
 * objects, underIndiana and actualRow/actualCol must stay in step, and each accepted move updates
 * all four. Losing the last life posts the score and opens the leaderboard. Reaching the exit
 * raises the level, adds a bonus and builds a new map, which also empties the queue and so ends
 * the run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The public fields are filled in the Unity inspector, and Start reads them, so they must be set
/// before play.
/// </summary>
public class GameEngine : MonoBehaviour
{

    /// <summary>
    /// Scene tiles for board rows 1 to 8, each listed by column; Start adds them to grid in this
    /// order, so row1 shows map row 1.
    /// </summary>
    public GameObject[] row1;
    public GameObject[] row2;
    public GameObject[] row3;
    public GameObject[] row4;
    public GameObject[] row5;
    public GameObject[] row6;
    public GameObject[] row7;
    public GameObject[] row8;

    /// <summary>
    /// grid[i - 1][j - 1] is the tile for map cell [i, j], because map and objects carry a one-cell
    /// border that has no scene tiles.
    /// </summary>
    public List<GameObject[]> grid;
    public Sprite spikes;
    /// <summary>
    /// normal is also the fallback for cell types with no sprite of their own, and it is the tile
    /// dynamite leaves behind.
    /// </summary>
    public Sprite normal;
    public Sprite broken;
    public Sprite exit;
    public Sprite trap;

    public Sprite wall;
    /// <summary>
    /// Prefabs spawned on top of tiles: indiana on START, skeleton on ENEMY, snake on ENEMY_SNAKE
    /// and coin on COIN.
    /// </summary>
    public GameObject indiana;
    public GameObject coin;
    public GameObject snake;
    public GameObject skeleton;

    /// <summary>
    /// Shown when the last life is lost; scoreObj's Text displays the running score.
    /// </summary>
    public GameObject leadboardMenu;
    public GameObject scoreObj;
    /// <summary>
    /// START, ENEMY, ENEMY_SNAKE and COIN have no entry here, so setMap paints them with the FREE
    /// sprite.
    /// </summary>
    private Dictionary<CellType, Sprite> cellSprites;
    /// <summary>
    /// Cell types without an entry get no spawned object.
    /// </summary>
    private Dictionary<CellType, GameObject> cellPrefabs;

    /// <summary>
    /// Queued actions in click order, replayed by Update starting at actionIndex.
    /// </summary>
    private List<ActionType> actions;
    /// <summary>
    /// Indiana's cell in map coordinates; after setMap it is always an interior cell, so its four
    /// neighbours never leave the bordered arrays.
    /// </summary>
    private int actualRow, actualCol;
    /// <summary>
    /// Set by runClick and cleared once Update runs past the end of the queue.
    /// </summary>
    private bool running = false;
    /// <summary>
    /// Indexed [row, col] with a LATERAL_WALLS border at index 0 and at size + 1; null until setMap
    /// runs.
    /// </summary>
    private CellType[,] map;
    /// <summary>
    /// Its Text mirrors actions as one line per queued call.
    /// </summary>
    public GameObject commandListObject;
    private Text commandList;
    /// <summary>
    /// Spawned objects at the same indexes as map; Indiana's entry moves with him, and every entry
    /// is destroyed and cleared when a new map is built.
    /// </summary>
    private GameObject[,] objects;
    // the enemy on Indiana's cell, kept out of objects[] while he stands there
    private GameObject underIndiana;
    /// <summary>
    /// Its level feeds MapRandomizer on each setMap, and its lives and score drive the game-over
    /// and exit branches in Update.
    /// </summary>
    private Player player;
    /// <summary>
    /// Heart1 to Heart3 show the remaining lives; livesDisplay only ever hides them.
    /// </summary>
    public GameObject Heart1;
    public GameObject Heart2;
    public GameObject Heart3;
    /// <summary>
    /// Index of the next action to run; runClick resets it to 0.
    /// </summary>
    private int actionIndex = 0;
    /// <summary>
    /// Seconds until the next action runs. Each action waits two seconds, so a queue of three
    /// finishes about six seconds after runClick.
    /// </summary>
    float timeLeft = 2.0f;
    // Start is called before the first frame update
    void Start()
    {
        actions = new List<ActionType>();
        actualCol = 1;
        actualRow = 1;
        map = null;
        // One border cell on each side, so 10 by 10 for an 8 by 8 board, which matches map's
        // indexes.
        objects = new GameObject[Static.mapRowNumber + 2, Static.mapColNumber + 2];
        player = new Player();
        commandList = commandListObject.GetComponent<Text>();
        grid = new List<GameObject[]>();
        grid.Add(row1);
        grid.Add(row2);
        grid.Add(row3);
        grid.Add(row4);
        grid.Add(row5);
        grid.Add(row6);
        grid.Add(row7);
        grid.Add(row8);
        cellSprites = new Dictionary<CellType, Sprite>();
        cellSprites.Add(CellType.FREE, normal);
        cellSprites.Add(CellType.SPIKES, spikes);
        cellSprites.Add(CellType.BROKEN, broken);
        cellSprites.Add(CellType.EXIT, exit);
        cellSprites.Add(CellType.WALLS, wall);
        cellSprites.Add(CellType.TRAP, trap);

        cellPrefabs = new Dictionary<CellType, GameObject>();
        cellPrefabs.Add(CellType.START, indiana);
        cellPrefabs.Add(CellType.ENEMY_SNAKE, snake);
        cellPrefabs.Add(CellType.ENEMY, skeleton);
        cellPrefabs.Add(CellType.COIN, coin);
        setMap();
    }
    /// <summary>
    /// Tears down the previous level's objects, empties the queue, and lays out a new random map
    /// for the player's current level, spawning prefabs and recording the start cell.
    /// </summary>
    private void setMap()
    {
        for (int i = 1; i <= Static.mapRowNumber; i++)
        {
            for (int j = 1; j <= Static.mapColNumber; j++)
            {
                // Only interior cells can hold objects; on the first call every entry is still
                // null.
                if (objects[i, j] != null)
                {
                    Destroy(objects[i, j]);
                    objects[i, j] = null;
                }
            }
        }
        // Clearing the queue also stops a replay in progress: on the next frame Update finds
        // actionIndex past the empty list and sets running to false.
        clearClick();
        // The level sets how many enemies appear.
        MapRandomizer generator = new MapRandomizer(player.getLevel());
        map = generator.getMap();
        for (int i = 1; i <= Static.mapRowNumber; i++)
        {
            for (int j = 1; j <= Static.mapColNumber; j++)
            {
                // Cells with no sprite of their own show the FREE tile, so enemy, coin and start
                // cells look like floor under their objects.
                grid[i - 1][j - 1].gameObject.GetComponent<SpriteRenderer>().sprite = cellSprites.ContainsKey(map[i, j]) ? cellSprites[map[i, j]] : cellSprites[CellType.FREE];

                if (cellPrefabs.ContainsKey(map[i, j]))
                {
                    GameObject g = Instantiate(cellPrefabs[map[i, j]]);
                    g.transform.position = grid[i - 1][j - 1].gameObject.transform.position;
                    objects[i, j] = g;
                }
                // MapRandomizer places exactly one START, so this records Indiana's position once
                // per map.
                if (map[i, j] == CellType.START)
                {
                    actualRow = i;
                    actualCol = j;
                }
            }
        }
    }

    /// <summary>
    /// Hides hearts to match n lives: 3 shows all of them, 2 hides Heart3, and 1 hides Heart2 and
    /// Heart3. Any other value, including 0 or a negative count, hides all three.
    /// </summary>
    private void livesDisplay(int n)
    {
        Debug.Log(n);
        switch (n)
        {
            case 1:
                Heart2.SetActive(false);
                Heart3.SetActive(false);
                break;
            case 2:
                Heart3.SetActive(false);
                break;
            case 3:
                break;
            default:
                Heart1.SetActive(false);
                Heart2.SetActive(false);
                Heart3.SetActive(false);
                break;
        }
    }
    // Update is called once per frame
    private void Update()
    {
        if (running)
        {
            if (actionIndex < actions.Count)
            {
                // Counting down by frame time keeps the two-second delay at any frame rate.
                timeLeft -= Time.deltaTime;
                if (timeLeft <= 0f)
                {
                    switch (actions[actionIndex])
                    {

                        // The border at column mapColNumber + 1 is a LATERAL_WALLS cell, so
                        // okToMove stops Indiana at the right edge.
                        case ActionType.MoveRight:
                            {
                                int row = actualRow;
                                int col = actualCol + 1;
                                if (okToMove(row, col))
                                {
                                    // The coin is removed before the move so Indiana's object
                                    // takes an empty slot. The cell becomes FREE so the coin pays
                                    // its 100 points only once.
                                    if (isCoin(row, col))
                                    {

                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                        player.setScore(player.getScore() + 100);
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                    }
                                    // Moves Indiana's sprite while objects[actualRow, actualCol]
                                    // still points at him.
                                    objects[actualRow, actualCol].transform.position = grid[row - 1][col - 1].gameObject.transform.position;
                                    // Swap: Indiana takes the target slot, the cell he leaves gets
                                    // back whatever was under him, and the target's previous
                                    // object (an enemy or null) is parked in underIndiana.
                                    // Stepping onto a snake stores the snake there, and stepping
                                    // off puts it back on that cell.
                                    GameObject entered = objects[row, col];
                                    objects[row, col] = objects[actualRow, actualCol];
                                    objects[actualRow, actualCol] = underIndiana;
                                    underIndiana = entered;
                                    actualRow = row;
                                    actualCol = col;

                                    // Trap, spikes and both enemy kinds each cost one life per
                                    // entry; the cell type is kept, so walking back onto it costs
                                    // another.
                                    if (onTrap(row, col))
                                    {
                                        player.setLives(player.getLives() - 1);
                                        livesDisplay(player.getLives());
                                    }
                                    // At zero lives a random number from 1 to 100 is appended to
                                    // the username as text, the score is posted, and the
                                    // leaderboard opens. The else below keeps an exit reached on
                                    // the last life from raising the level.
                                    if (player.getLives() == 0)
                                    {
                                        player.setUsername(player.getUsername() + Random.Range(1f, 100f));
                                        DataManager.saveScore(player);
                                        leadboardMenu.SetActive(true);

                                    }
                                    else if (onEnd(row, col))
                                    {
                                        // The level is raised first, so the bonus is 1000 times
                                        // the level just finished: leaving level 1 adds 1000 and
                                        // leaving level 2 adds 2000.
                                        player.setLevel(player.getLevel() + 1);
                                        player.setScore(player.getScore() + 1000 * (player.getLevel() - 1));
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                        // The next map clears the queue, so the rest of this run
                                        // is dropped.
                                        setMap();
                                    }
                                }
                                break;
                            }
                        case ActionType.MoveLeft:
                            {
                                int row = actualRow;
                                // Same steps as MoveRight, one column to the left; the border at
                                // column 0 stops Indiana at column 1.
                                int col = actualCol - 1;
                                if (okToMove(row, col))
                                {
                                    if (isCoin(row, col))
                                    {

                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                        player.setScore(player.getScore() + 100);
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                    }
                                    objects[actualRow, actualCol].transform.position = grid[row - 1][col - 1].gameObject.transform.position;
                                    GameObject entered = objects[row, col];
                                    objects[row, col] = objects[actualRow, actualCol];
                                    objects[actualRow, actualCol] = underIndiana;
                                    underIndiana = entered;
                                    actualRow = row;
                                    actualCol = col;

                                    if (onTrap(row, col))
                                    {
                                        player.setLives(player.getLives() - 1);
                                        livesDisplay(player.getLives());
                                    }
                                    if (player.getLives() == 0)
                                    {
                                        player.setUsername(player.getUsername() + Random.Range(1f, 100f));
                                        DataManager.saveScore(player);
                                        leadboardMenu.SetActive(true);

                                    }
                                    else if (onEnd(row, col))
                                    {
                                        player.setLevel(player.getLevel() + 1);
                                        player.setScore(player.getScore() + 1000 * (player.getLevel() - 1));
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                        setMap();
                                    }
                                }
                                break;

                            }
                        case ActionType.MoveUp:
                            {
                                // Up lowers the row index; the border at row 0 stops it.
                                int row = actualRow - 1;
                                int col = actualCol;
                                if (okToMove(row, col))
                                {
                                    if (isCoin(row, col))
                                    {

                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                        player.setScore(player.getScore() + 100);
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                    }
                                    objects[actualRow, actualCol].transform.position = grid[row - 1][col - 1].gameObject.transform.position;
                                    GameObject entered = objects[row, col];
                                    objects[row, col] = objects[actualRow, actualCol];
                                    objects[actualRow, actualCol] = underIndiana;
                                    underIndiana = entered;
                                    actualRow = row;
                                    actualCol = col;

                                    if (onTrap(row, col))
                                    {
                                        player.setLives(player.getLives() - 1);
                                        livesDisplay(player.getLives());
                                    }
                                    if (player.getLives() == 0)
                                    {
                                        player.setUsername(player.getUsername() + Random.Range(1f, 100f));
                                        DataManager.saveScore(player);
                                        leadboardMenu.SetActive(true);

                                    }
                                    else if (onEnd(row, col))
                                    {
                                        player.setLevel(player.getLevel() + 1);
                                        player.setScore(player.getScore() + 1000 * (player.getLevel() - 1));
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                        setMap();
                                    }
                                }
                                break;
                            }
                        case ActionType.MoveDown:
                            {
                                // Down raises the row index; the border at row mapRowNumber + 1
                                // stops it.
                                int row = actualRow + 1;
                                int col = actualCol;
                                if (okToMove(row, col))
                                {
                                    if (isCoin(row, col))
                                    {

                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                        player.setScore(player.getScore() + 100);
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                    }
                                    objects[actualRow, actualCol].transform.position = grid[row - 1][col - 1].gameObject.transform.position;
                                    GameObject entered = objects[row, col];
                                    objects[row, col] = objects[actualRow, actualCol];
                                    objects[actualRow, actualCol] = underIndiana;
                                    underIndiana = entered;
                                    actualRow = row;
                                    actualCol = col;

                                    if (onTrap(row, col))
                                    {
                                        player.setLives(player.getLives() - 1);
                                        livesDisplay(player.getLives());
                                    }
                                    if (player.getLives() == 0)
                                    {
                                        player.setUsername(player.getUsername() + Random.Range(1f, 100f));
                                        DataManager.saveScore(player);
                                        leadboardMenu.SetActive(true);

                                    }
                                    else if (onEnd(row, col))
                                    {
                                        player.setLevel(player.getLevel() + 1);
                                        player.setScore(player.getScore() + 1000 * (player.getLevel() - 1));
                                        Text scoreText = scoreObj.GetComponent<Text>();
                                        scoreText.text = player.getScore().ToString();
                                        setMap();
                                    }
                                }
                                break;
                            }
                        case ActionType.AttackRight:
                            {
                                int row = actualRow;
                                int col = actualCol + 1;
                                // okAttack only filters out walls. The strike lands only when the
                                // neighbour is an enemy, which is destroyed and its cell set to
                                // FREE so it no longer costs a life when entered.
                                if (okAttack(row, col))
                                {
                                    if (map[row, col] == CellType.ENEMY || map[row, col] == CellType.ENEMY_SNAKE)
                                    {
                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                    }
                                }
                                break;
                            }
                        case ActionType.AttackLeft:
                            {
                                int row = actualRow;
                                int col = actualCol - 1;
                                if (okAttack(row, col))
                                {
                                    // An enemy Indiana is standing on sits in underIndiana rather
                                    // than in a neighbouring cell, so no attack direction reaches
                                    // it.
                                    if (map[row, col] == CellType.ENEMY || map[row, col] == CellType.ENEMY_SNAKE)
                                    {
                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                    }
                                }
                                break;
                            }
                        case ActionType.AttackUp:
                            {
                                int row = actualRow - 1;
                                int col = actualCol;
                                if (okAttack(row, col))
                                {
                                    if (map[row, col] == CellType.ENEMY || map[row, col] == CellType.ENEMY_SNAKE)
                                    {
                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                    }
                                }
                                break;
                            }
                        case ActionType.AttackDown:
                            {
                                // Same check as AttackRight, on the cell below.
                                int row = actualRow + 1;
                                int col = actualCol;
                                if (okAttack(row, col))
                                {
                                    if (map[row, col] == CellType.ENEMY || map[row, col] == CellType.ENEMY_SNAKE)
                                    {
                                        GameObject a = objects[row, col];
                                        objects[row, col] = null;
                                        Destroy(a);
                                        map[row, col] = CellType.FREE;
                                    }
                                }
                                break;
                            }
                        case ActionType.Dynamite:
                            {
                                // Checks the four neighbours in the order up, right, down, left.
                                int[] rowOffset = { -1, 0, 1, 0 };
                                int[] colOffset = { 0, 1, 0, -1 };
                                for (int k = 0; k < 4; k++)
                                {
                                    int row = actualRow + rowOffset[k];
                                    int col = actualCol + colOffset[k];
                                    // Only inner WALLS are cleared; LATERAL_WALLS borders stay, so
                                    // the board edge holds and later neighbour lookups stay in
                                    // range. Objects on neighbouring cells are left untouched.
                                    if (map[row, col] == CellType.WALLS)
                                    {
                                        map[row, col] = CellType.FREE;
                                        // The tile is repainted here because changing map alone
                                        // doesn't update any sprite.
                                        grid[row - 1][col - 1].gameObject.GetComponent<SpriteRenderer>().sprite = normal;
                                    }
                                }
                                break;
                            }
                    }
                    // This also runs after setMap has emptied the queue; the index then passes the
                    // empty list and the next frame stops the run.
                    timeLeft = 2.0f;
                    actionIndex++;
                }
            }
            else
            {
                // Queue finished: it and its listing are cleared, so each run needs fresh clicks.
                clearClick();
                running = false;
            }
        }
    }

    private bool onEnd(int i, int j)
    {
        if (map[i, j] == CellType.EXIT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the map type, not objects; a collected coin's cell is set to FREE, so this then
    /// returns false.
    /// </summary>
    private bool isCoin(int i, int j)
    {
        if (map[i, j] == CellType.COIN)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True if any of the four neighbours holds an enemy type; i and j must be interior so the
    /// offsets stay inside the bordered array.
    /// </summary>
    private bool nearMonster(int i, int j)
    {
        int[] rowOffset = { -1, 0, 1, 0 };
        int[] colOffset = { 0, 1, 0, -1 };

        for (int k = 0; k < 4; k++)
        {
            int row = i + rowOffset[k];
            int col = j + colOffset[k];
            if (map[row, col] == CellType.ENEMY || map[row, col] == CellType.ENEMY_SNAKE)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Cells that cost a life when entered; enemy cells count as traps.
    /// </summary>
    private bool onTrap(int i, int j)
    {
        if (map[i, j] == CellType.TRAP || map[i, j] == CellType.SPIKES || map[i, j] == CellType.ENEMY || map[i, j] == CellType.ENEMY_SNAKE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the two wall types block, so traps, enemies, coins and the exit can all be entered. No
    /// range check is needed because every interior cell's neighbours exist thanks to the border.
    /// </summary>
    private bool okToMove(int i, int j)
    {
        if (map[i, j] == CellType.WALLS || map[i, j] == CellType.LATERAL_WALLS)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Like okToMove but with an explicit range check for indexes 0 to size + 1; from an interior
    /// cell the target always falls within that range.
    /// </summary>
    private bool okAttack(int i, int j)
    {
        if (i < 0 || j < 0)
        {
            return false;
        }
        if (i > Static.mapRowNumber + 1 || j > Static.mapColNumber + 1)
        {
            return false;
        }
        if (map[i, j] == CellType.WALLS || map[i, j] == CellType.LATERAL_WALLS)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts the replay at the first queued action after a full two-second wait. Pressing it
    /// during a run restarts the same queue from the beginning.
    /// </summary>
    public void runClick()
    {
        actionIndex = 0;
        timeLeft = 2.0f;
        running = true;
    }
    /// <summary>
    /// Empties the queue and its on-screen listing; during a run, the replay stops on the next
    /// frame.
    /// </summary>
    public void clearClick()
    {
        actions.Clear();
        commandList.text = string.Empty;
    }
    /// <summary>
    /// Each click handler appends one action and a matching text line, so the listing shows actions
    /// in run order.
    /// </summary>
    public void moveRightClick()
    {
        actions.Add(ActionType.MoveRight);
        commandList.text += "moveRight()\n";
    }

    public void moveLeftClick()
    {
        actions.Add(ActionType.MoveLeft);
        commandList.text += "moveLeft()\n";
    }
    public void moveDownClick()
    {
        actions.Add(ActionType.MoveDown);
        commandList.text += "moveDown()\n";
    }

    public void moveUpClick()
    {
        actions.Add(ActionType.MoveUp);
        commandList.text += "moveUp()\n";
    }
    public void attackRightClick()
    {
        actions.Add(ActionType.AttackRight);
        commandList.text += "attackRight()\n";
    }

    public void attackLeftClick()
    {
        actions.Add(ActionType.AttackLeft);
        commandList.text += "attackLeft()\n";
    }
    public void attackDownClick()
    {
        actions.Add(ActionType.AttackDown);
        commandList.text += "attackDown()\n";
    }

    public void attackUpClick()
    {
        actions.Add(ActionType.AttackUp);
        commandList.text += "attackUp()\n";
    }

    /// <summary>
    /// The blast hits the four neighbours of wherever Indiana stands when it runs, not where he
    /// stood when it was queued.
    /// </summary>
    public void dynamiteClick()
    {
        actions.Add(ActionType.Dynamite);
        commandList.text += "dynamite()\n";
    }
}
