/*
 * Scores capture actions by the captured piece's value in the enemy soldier values; every other
 * action gets zero, which AddEvaluation drops.
 */
using UnityEngine;

public class CaptureEval : ActionEvaluation {
    protected override void Evaluate(BattleAction battleAction) {
        if (battleAction.type != EBattleActionType.Capture) {
            AddEvaluation(battleAction, 0f);
        } else {
            AddEvaluation(battleAction, enemySoldierValue.GetValue(battleAction.targetChessPiece.chessPieceType));
        }
    }
}
