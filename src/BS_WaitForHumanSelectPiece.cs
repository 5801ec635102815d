/*
 * Enables the active commander's pieces on entry. Each frame, the O key switches to AutoOrbit;
 * otherwise, once a piece is selected, the state moves on to ShowHumanBattleActions.
 */
using UnityEngine;

/// <summary>
/// Wait until the human player selects a piece they can move.
/// </summary>
public class BS_WaitForHumanSelectPiece : BattleFiniteState {

	public BS_WaitForHumanSelectPiece () {
	}
	
	#region implemented abstract members of FiniteState
	
	protected override void OnEnter () {
		Debug.LogWarning("This is what's preventing the UI from disabling actor interfaces on load");
		battleFSM.EnableActiveCommanderPieces();
	}

	public override void Process () {
		if ( Input.GetKeyDown( KeyCode.O ) ) {
			battleFSM.GoToState( EBattleState.AutoOrbit );
			return;
		}

		if ( activeCommander.selectedChessPiece == null ) {
			return;
		}
		battleFSM.GoToState( EBattleState.ShowHumanBattleActions ); 
	}
	#endregion

	protected override void OnExit () {
	}

}
