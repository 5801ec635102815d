/*
 * Holds the human turn while a selected piece's actions are offered. It waits for a chosen action
 * in BattleData and then goes to that action's state. It returns to piece selection if the piece
 * is deselected.
 */
using UnityEngine;

/// <summary>
/// Wait after the user selects the battleAction to choose.
/// </summary>
public class BS_WaitForHumanBattleAction : BattleFiniteState {

	private ChessPiece activePiece;
	
	public BS_WaitForHumanBattleAction () {
	}

	protected override void OnEnter () {
		activePiece = activeCommander.selectedChessPiece;
		battleFSM.DisableUnnecessaryPieces();
	}

	#region implemented abstract members of FiniteState

	public override void Process () {
		if ( activeCommander.selectedChessPiece == null ) {
			battleFSM.GoToState( EBattleState.WaitForHumanSelectPiece );
			return;
		} else if ( activeCommander.selectedChessPiece != activePiece ) {
			battleFSM.GoToState( EBattleState.WaitForHumanBattleAction );
			return;
		}
		BattleAction battleAction = battleData.GetCurrentBattleAction();
		if ( battleAction == null ) {
			return;
		}
		if ( battleAction.battleState == EBattleState.None ) {
			Debug.LogError( "BattleAction '" + battleAction.ToString() + "' does not have a battle state configured" );
			return;
		}
		battleFSM.GoToState( battleAction.battleState );
	}
	#endregion

	protected override void OnExit () {
		// Clears the actions of the piece remembered in OnEnter, not those of the current
		// selection.
		activePiece.ClearBattleActions();
	}
}
