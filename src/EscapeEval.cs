/*
 * An ActionEvaluation that gathers the allied pieces targeted by enemy CaptureOption actions, logs
 * how many there are and marks itself finished. Its per-action Evaluate leaves every action
 * unscored.
 */
using System.Collections;
using UnityEngine;

public class EscapeEval : ActionEvaluation
{
    #region Methods

    protected override void ProcessBattleActions()
    {
        // A piece is added once per enemy action that targets it, so one piece threatened by two
        // enemies is counted twice.
        ArrayList threatenedPieceList = new ArrayList();
        for (int i = 0; i < enemyBattleActions.Length; i++)
        {
            if (   enemyBattleActions[i].type.Equals(EBattleActionType.CaptureOption)
                && enemyBattleActions[i].targetChessPiece != null)
            {
                threatenedPieceList.Add(enemyBattleActions[i].targetChessPiece);
            }
        }

        Debug.Log(GetType().ToString() + " reports " + threatenedPieceList.Count + " threatened allies");
        for (int i = 0; i < threatenedPieceList.Count; i++)
        {
            ChessPiece threatenedPiece = (ChessPiece)threatenedPieceList[i];
        }

        hasFinished = true;
    }

    protected override void Evaluate(BattleAction battleAction)
    {
    }

    #endregion Methods
}
