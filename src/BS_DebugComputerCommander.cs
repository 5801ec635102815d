using UnityEngine;

/// <summary>
/// Debug state that lets a person drive the computer commander. All its pieces are enabled; when a
/// piece is selected its actions are shown as options, and when it is deselected they are cleared.
/// After ReadyToProceed is called, Process enters the battle state named by the current battle
/// action.
/// </summary>
public class BS_DebugComputerCommander : BattleFiniteState
{
    bool isPieceSelected = false;
    bool readyToProceed = false;
    ChessPiece selectedChessPiece = null;

    public BS_DebugComputerCommander()
    {

    }

    public void ReadyToProceed()
    {
        readyToProceed = true;
    }

    protected override void OnEnter()
    {
        activeCommander.EnableAllPieces();
    }

    public override void Process()
    {
        if (isPieceSelected)
        {
            // Deselection is noticed by polling, so cleanup happens one update after the commander
            // drops the piece.
            if (activeCommander.selectedChessPiece == null)
            {
                selectedChessPiece.ClearBattleActions();
                selectedChessPiece = null;
                isPieceSelected = false;
            }
        }
        else
        {
            if (activeCommander.selectedChessPiece != null)
            {
                selectedChessPiece = activeCommander.selectedChessPiece;

                foreach (BattleAction ba in selectedChessPiece.actionList)
                {
                    ba.SetIsActiveOption(true);
                }

                isPieceSelected = true;
            }
        }

        if (readyToProceed)
        {
            battleFSM.GoToState(battleData.GetCurrentBattleAction().battleState);
        }
    }

    protected override void OnExit()
    {
    }
}
