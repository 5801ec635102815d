/*
 * Ends a turn. OnEnter clears the selection and both commanders' pending actions, advances the
 * turn counter, and re-evaluates both commanders' victory conditions into two flags. Process then
 * reads those flags. It either ends the match or hands control to the other commander and restarts
 * at TurnBegin.
 */
using UnityEngine;

public class BS_TurnEnd : BattleFiniteState {

	/// <summary>
	/// These flags are set in OnEnter and read in Process. OnEnter only ever sets them to true.
	/// </summary>
	private bool activeCommanderVictory;
	private bool inactiveCommanderVictory;

	public BS_TurnEnd () {
	}

	protected override void OnEnter () {
		activeCommander.ClearSelectedPiece();
		activeCommander.ClearBattleActions();
		inactiveCommander.ClearBattleActions();

		// Increment Turn Counter
		battleData.turnNumber++;

		activeCommander.victoryCondition.Evaluate( null );
		inactiveCommander.victoryCondition.Evaluate( null );

		if ( activeCommander.victoryCondition.HasMetRequirements() ) {
			// Victory by meeting the victory condition
			activeCommanderVictory = true;
		} else if ( inactiveCommander.pieces.Length == 0 ) {
			// Victory by capturing all the enemy ChessPieces
			activeCommanderVictory = true;
		}

		if ( inactiveCommander.victoryCondition.HasMetRequirements() ) {
			// Victory by meeting the victory condition
			inactiveCommanderVictory = true;
		} else if ( activeCommander.pieces.Length == 0 ) {
			// Victory by capturing all the enemy ChessPieces
			inactiveCommanderVictory = true;
		}
	}

	public override void Process () {
		// The active commander is checked first, so if both flags are set the active commander
		// wins.
		if ( activeCommanderVictory ) {
			battleData.SetVictoriousCommanderId( activeCommander.id );
			battleFSM.GoToState( EBattleState.MatchResults );
		} else if ( inactiveCommanderVictory ) {
			battleData.SetVictoriousCommanderId( inactiveCommander.id );
			battleFSM.GoToState( EBattleState.MatchResults );

		} else {
			// The cached commander references are refreshed after the switch so this state's
			// fields match the new active side.
			battleFSM.SwitchActiveCommander();
			activeCommander = battleFSM.GetActiveCommander();
			inactiveCommander = battleFSM.GetInactiveCommander();
			battleFSM.GoToState( EBattleState.TurnBegin );
		}
	}

	protected override void OnExit () {
	}

}
