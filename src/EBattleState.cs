/*
 * Steps of the battle state machine, from loading and board creation through each turn's human or
 * computer action to post-game results and exit.
 */
using UnityEngine;

public enum EBattleState
{
    /// <summary>
    /// None is zero and so the default state.
    /// </summary>
    None,

    // Main Menu
    AutoOrbit,

    // Battle States
    LoadBattleData,

    CreateBoard,

    CreatePieces,

    WatchBoardSetup,

    TurnBegin,

    WaitForComputerBattleAction,

    DebugComputerCommander,

    // Human

    WaitForHumanSelectPiece,

    ShowHumanBattleActions,

    WaitForHumanBattleAction,

    WaitForHumanPromotionChoice,

    // Action sequences

    DragPiece,

    ActionCastle,

    ActionEnPassant,

    ActionMove,

    ActionCapture,

    ActionPromote,

    FinishAction,

    TurnEnd,

    // Post game states

    CampaignLoss,

    CampaignWin,

    ExamineBoard,

    MatchResults,

    Exit,
}
