/*
 * Builds a random CellType grid for one level: FREE interior cells framed by LATERAL_WALLS, then
 * start, walls, coins, spikes, traps, broken cells, enemies and the exit dropped onto distinct
 * cells. Positions are drawn from a numbered pool without replacement, so no two features share a
 * cell. getMap hands over the array itself, which GameEngine then edits during play.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapRandomizer
{

    private CellType[,] map;
    private List<int> gridPositions;

    public MapRandomizer(int level)
    {
        map = new CellType[Static.mapRowNumber + 2, Static.mapColNumber + 2];
        randomize(level);
    }

    public MapRandomizer()
    {
        map = new CellType[Static.mapRowNumber + 2, Static.mapColNumber + 2];
        randomize(1);
    }
    /// <summary>
    /// Places between minimum and maximum cells of the given type; Unity's integer Random.Range
    /// excludes its upper bound, hence maximum + 1. Positions are 1-based and row-major: with 8
    /// columns, 16 maps to row 2, column 8, and 17 maps to row 3, column 1.
    /// </summary>
    private void randomizeByMinMax(CellType type, int minimum, int maximum)
    {
        int rep = Random.Range(minimum, maximum + 1);
        for (int i = 0; i < rep; i++)
        {
            int pos = Random.Range(0, gridPositions.Count);
            int current = gridPositions[pos];
            gridPositions.RemoveAt(pos);
            int colNumber = Static.mapColNumber;
            int row = current % colNumber != 0 ? (current / colNumber) + 1 : current / colNumber;
            int col = current % colNumber != 0 ? current % colNumber : colNumber;
            map[row, col] = type;
        }
    }

    private void initialize(int n, int m)
    {
        gridPositions = new List<int>();

        // fill up the grid with cells from 1
        for (int i = 1; i <= Static.mapRowNumber * Static.mapColNumber; i++)
        {
            gridPositions.Add(i);
        }

        // set free(normal) type for all cells
        for (int i = 1; i <= n; i++)
        {
            for (int j = 1; j <= m; j++)
            {
                map[i, j] = CellType.FREE;
            }
        }

        // setup left & right walls (not visible cells ; used for checking in game)
        for (int i = 0; i <= n + 1; i++)
        {
            map[i, 0] = map[i, m + 1] = CellType.LATERAL_WALLS;
        }

        // setup top & bottom walls (not visible cells ; used for checking in game)
        for (int i = 0; i <= m + 1; i++)
        {
            map[0, i] = map[n + 1, i] = CellType.LATERAL_WALLS;
        }
    }

    void randomize(int level)
    {
        initialize(Static.mapRowNumber, Static.mapColNumber);

        // Randomize start, walls, coins, spikes, mines, broken cells & Exit
        randomizeByMinMax(CellType.START, 1, 1);
        randomizeByMinMax(CellType.WALLS, 5, 9);
        randomizeByMinMax(CellType.COIN, 1, 5);
        randomizeByMinMax(CellType.SPIKES, 1, 3);
        randomizeByMinMax(CellType.TRAP, 1, 3);
        randomizeByMinMax(CellType.BROKEN, 1, 3);
        // The count is the floor of log2(level) for each enemy kind: none at level 1, and one of
        // each at levels 2 and 3.
        int enemies = (int)Mathf.Log(level, 2.0f);
        randomizeByMinMax(CellType.ENEMY, enemies, enemies);
        randomizeByMinMax(CellType.ENEMY_SNAKE, enemies, enemies);
        randomizeByMinMax(CellType.EXIT, 1, 1);
    }

    public CellType[,] getMap()
    {
        return map;
    }
}
