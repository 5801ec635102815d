/*
 * Rook's moves: four battle paths along the orthogonal directions (0, ±1) and (±1, 0), which
 * SetBattleActionsUsingBattlePaths then turns into battle actions.
 */
using UnityEngine;

public class CP_Rook :ChessPiece {

    public override void BuildActionList() {
        battlePaths = new BattlePath[4];
        AddBattlePathForDirection(0, 0, 1, 100);
        AddBattlePathForDirection(1, 0, -1, 100);
        AddBattlePathForDirection(2, 1, 0, 100);
        AddBattlePathForDirection(3, -1, 0, 100);
        SetBattleActionsUsingBattlePaths();
    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.Rook;
    }
}
