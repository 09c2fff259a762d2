/*
 * Shared settings and enums: an 8 by 8 board, which map and object arrays pad by one border cell
 * per side, the score endpoints, the action kinds and the cell kinds.
 */
using UnityEngine;

public static class Static
{
    public static int mapRowNumber = 8;
    public static int mapColNumber = 8;
    public static int offset = 2;
    public static string endpointSaveScore = "http://scores-server.example:8080/scores/save";
    public static string endpointGetScores = "http://scores-server.example:8080/scores/get";
}

public enum ActionType
{
    MoveRight, MoveLeft, MoveUp, MoveDown,
    AttackRight, AttackLeft, AttackUp, AttackDown,
    Dynamite
}

public enum CellType
{
    START, FREE, BROKEN, TRAP, SPIKES, WALLS,
    LATERAL_WALLS, ENEMY, ENEMY_SNAKE, COIN, EXIT
}
