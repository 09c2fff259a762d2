/*
 * Checks the map makers directly, outside any scene: a random map's shape and contents, and the
 * hardcoded grid's painting after its Start.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void randomMapHasABorderOneStartOneExitAndLog2OfTheLevelEnemiesOfEachKind()
    {
        // At level 4 the assert expects log2(4) = 2 of each enemy kind on the 10 by 10 map.
        CellType[,] map = new MapRandomizer(4).getMap();
        int[] counts = new int[11];
        for (int i = 0; i <= 9; i++)
        {
            for (int j = 0; j <= 9; j++)
            {
                bool border = i == 0 || j == 0 || i == 9 || j == 9;
                // Every border cell, and no inner cell, is a lateral wall.
                Assert.Equal(border, map[i, j] == CellType.LATERAL_WALLS);
                counts[(int)map[i, j]]++;
            }
        }
        Assert.Equal((1, 1, 2, 2), (counts[(int)CellType.START], counts[(int)CellType.EXIT], counts[(int)CellType.ENEMY], counts[(int)CellType.ENEMY_SNAKE]));
    }

    [Fact]
    public void hardcodedGridShowsAWallOnTheThirdCellOfTheThirdRow()
    {
        HardcodedGrid hardcoded = new GameObject("grid").AddComponent<HardcodedGrid>();
        for (int k = 1; k <= 8; k++)
        {
            // The row1 to row8 fields are filled by reflection with Host.row cells, as Host does
            // for the engine.
            typeof(HardcodedGrid).GetField("row" + k).SetValue(hardcoded, Host.row(k - 1));
        }
        hardcoded.wall = new Sprite { name = "wall" };

        Host.call(hardcoded, "Start");

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                Assert.Equal(i == 2 && j == 2 ? hardcoded.wall : null, hardcoded.grid[i][j].GetComponent<SpriteRenderer>().sprite);
            }
        }
    }
}
