/*
 * Named views of the game, from the front gate to over the board.
 */
using UnityEngine;

public enum EViewName
{
    None = 0,

    FrontGate,
    Courtyard,
    BoardSetup,
    Battle,
    OverBoard
}
