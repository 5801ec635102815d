/*
 * Queen's moves: eight battle paths, the rook's four orthogonal directions at indices 0 to 3 and
 * the bishop's four diagonals at 4 to 7, before SetBattleActionsUsingBattlePaths builds the
 * actions.
 */
using UnityEngine;

public class CP_Queen :ChessPiece {

    public override void BuildActionList() {
        battlePaths = new BattlePath[8];

        // add rook m0pvements
        AddBattlePathForDirection(0, 0, 1, 100);
        AddBattlePathForDirection(1, 0, -1, 100);
        AddBattlePathForDirection(2, 1, 0, 100);
        AddBattlePathForDirection(3, -1, 0, 100);

        // add bishop movement
        AddBattlePathForDirection(4, 1, 1, 100);
        AddBattlePathForDirection(5, -1, 1, 100);
        AddBattlePathForDirection(6, 1, -1, 100);
        AddBattlePathForDirection(7, -1, -1, 100);

        SetBattleActionsUsingBattlePaths();
    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.Queen;


    }
}
