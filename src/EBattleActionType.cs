/*
 * Kinds of battle action: shown options, executed moves and captures, promotions, and the castling
 * and en passant special moves. Undefined is zero and so the default value.
 */
using UnityEngine;

public enum EBattleActionType
{
    Undefined = 0,
    None = Undefined,

    // Display options depending on the tile category
    CaptureOption,
    MoveOption,

    // Display options on blocked squares
    BlockedCaptureOption,
    BlockedMoveOption,

    // Battle actions represent what happens when we execute a battle action
    Capture,
    Move,

    // Promotion is transformative, and also part of battle strategy
    PromoteToBishop,
    PromoteToKnight,
    PromoteToQueen,
    PromoteToRook,

    // Take special actions
    Castle,

    EnPassant,
}
