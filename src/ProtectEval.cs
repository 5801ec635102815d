/*
 * Scores allied actions by how much they protect. For each enemy CaptureOption aimed at an allied
 * piece, an allied Capture of that enemy's acting piece is credited with the threatened piece's
 * value, and every other allied action gets 0.
 */
using System.Collections;
using UnityEngine;

public class ProtectEval : ActionEvaluation
{
    #region Methods

    protected override void ProcessBattleActions()
    {
        // find all enemy capture actions that threaten an allied piece
        ArrayList threatenedCapturesList = new ArrayList();
        for (int i = 0; i < enemyBattleActions.Length; i++)
        {
            if (   enemyBattleActions[i].type.Equals(EBattleActionType.CaptureOption)
                && enemyBattleActions[i].targetChessPiece != null)
            {
                threatenedCapturesList.Add(enemyBattleActions[i]);
            }
        }

        for (int i = 0; i < threatenedCapturesList.Count; i++)
        {
            BattleAction enemyCaptureAction = (BattleAction)threatenedCapturesList[i];
            ChessPiece threatenedAlliedPiece = enemyCaptureAction.targetChessPiece;
            if (threatenedAlliedPiece == null)
            {
                Debug.Log("NULL TARGET: " + enemyCaptureAction.ToString());
            }
            if (alliedSoldierValue == null)
            {
                Debug.Log("NULL!");
            }
            float threateneSoldierValue = alliedSoldierValue.GetValue(threatenedAlliedPiece.chessPieceType);

            // AddEvaluation runs for every allied action once per threat, so with two threats each
            // action is evaluated twice. For example, if an enemy bishop threatens an allied piece
            // valued 5, the allied Capture targeting that bishop gets 5 and the rest get 0.
            for (int j = 0; j < alliedBattleActions.Length; j++)
            {
                BattleAction alliedAction = alliedBattleActions[j];
                if (alliedAction.type == EBattleActionType.Capture && alliedAction.targetChessPiece == enemyCaptureAction.primaryChessPiece)
                {
                    AddEvaluation(alliedAction, threateneSoldierValue);
                }
                else
                {
                    AddEvaluation(alliedAction, 0.0f);
                }
            }
        }

        hasFinished = true;
    }

    protected override void Evaluate(BattleAction battleAction)
    {
    }

    #endregion Methods
}
