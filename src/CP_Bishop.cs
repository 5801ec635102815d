/*
 * Bishop's moves: four battle paths in the diagonal sign pairs (±1, ±1), which
 * SetBattleActionsUsingBattlePaths then turns into battle actions.
 */
using UnityEngine;

public class CP_Bishop :ChessPiece {

    public override void BuildActionList() {
        battlePaths = new BattlePath[4];
        AddBattlePathForDirection(0, 1, 1, 100);
        AddBattlePathForDirection(1, -1, 1, 100);
        AddBattlePathForDirection(2, 1, -1, 100);
        AddBattlePathForDirection(3, -1, -1, 100);
        SetBattleActionsUsingBattlePaths();
    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.Bishop;
    }
}
