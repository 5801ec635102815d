/*
 * Chooses and launches the computer commander's move. OnEnter flattens both commanders' action
 * lists into arrays, attaches two evaluator components and starts the first. Process waits out a
 * short random delay and runs the evaluators one after another. It then ranks the allied actions
 * by score, picks randomly among the best three, activates that action and moves to its battle
 * state. OnExit destroys the evaluator components.
 */
using UnityEngine;
using System.Collections;

public class BS_WaitForComputerBattleAction : BattleFiniteState {

	ActionEvaluation[] actionEvaluations;
	BattleAction[] alliedBattleActions;
	BattleAction[] enemyBattleActions;
	BattleAction selectedBattleAction;
	int evalId;
	float countdown;

	public BS_WaitForComputerBattleAction () {
	}

	protected override void OnEnter () {
		countdown = Random.Range( 0.3f, 0.6f );
		
		BuildBattleActionArray( activeCommander, out alliedBattleActions );
		BuildBattleActionArray( inactiveCommander, out enemyBattleActions );

		actionEvaluations = new ActionEvaluation[ 2 ];
		actionEvaluations[ 0 ] = gameObject.AddComponent< TileEval >();
		actionEvaluations[ 1 ] = gameObject.AddComponent< CaptureEval >();
		// Only the first evaluator starts here. Process starts the next one once the previous one
		// reports hasFinished.
		actionEvaluations[ 0 ].StartProcessing( alliedBattleActions, enemyBattleActions );
	}

	public override void Process () {
		countdown -= Time.deltaTime;
		if ( countdown > 0f ) {
			return;
		}

		if ( evalId < actionEvaluations.Length ) {
			if ( actionEvaluations[ evalId ].hasFinished ) {
				evalId++;
				if ( evalId < actionEvaluations.Length ) {
					actionEvaluations[ evalId ].StartProcessing( alliedBattleActions, enemyBattleActions );
				}
			}
		} else if ( selectedBattleAction == null ) {

			// Choose first 3 higest scores
			ArrayList topScoredBattleActions = new ArrayList();
			// Builds a list sorted by descending score, capped at three. With scores 5, 3, 7, 4
			// the list becomes [5], then [5,3], then [7,5,3]; then 4 is inserted before 3 and the
			// tail is dropped, giving [7,5,4].
			for ( int i=0; i<alliedBattleActions.Length; i++ ) {

				// While fewer than three actions are held, the action is appended first. The
				// insert below then adds a second copy, and the trailing removal drops the
				// appended one, so the order is kept.
				if ( topScoredBattleActions.Count < 3 ) {
					topScoredBattleActions.Add( alliedBattleActions[ i ] );
				}

				// Sort these actions into the top 3
				bool isAnActionReplaced = false;
				BattleAction battleAction = alliedBattleActions[ i ];
				for ( int j=0; j<topScoredBattleActions.Count; j++ ) {
					BattleAction topDeconstructedBattleAction = (BattleAction) topScoredBattleActions[ j ];
					if ( battleAction.score >= topDeconstructedBattleAction.score ) {
						topScoredBattleActions.Insert( j, battleAction );
						isAnActionReplaced = true;
						break;
					}
				}

				if ( isAnActionReplaced ) {
					topScoredBattleActions.RemoveAt( topScoredBattleActions.Count - 1 );
				}
			}

			// Pick Random From Top 3 BattleActions
			int randomId = Random.Range( 0, topScoredBattleActions.Count );
			selectedBattleAction = (BattleAction) topScoredBattleActions[ randomId ];
			selectedBattleAction.Activate();
		} else {
			if ( App.Instance.debugCpuCommander ) {
				battleFSM.GoToState( EBattleState.DebugComputerCommander );
			} else {
				// An unset battle state logs an error and returns, so this state is not left.
				if ( selectedBattleAction.battleState == EBattleState.None ) {
					Debug.LogError( "BattleAction '" + selectedBattleAction.ToString() + "' has not been properly configured" );
					return;
				}
				battleFSM.GoToState( selectedBattleAction.battleState );
			}
		}
	}

	protected override void OnExit () {
		for ( int i=0; i<actionEvaluations.Length; i++ ) {
			Destroy( actionEvaluations[ i ] );
		}
	}

	private void BuildBattleActionArray ( Commander commander, out BattleAction[] battleActionArray ) {
		ArrayList battleActions = new ArrayList();
		for ( int i=0; i<commander.pieces.Length; i++ ) {
			for ( int j=0; j<commander.pieces[ i ].actionList.Count; j++ ) {
				battleActions.Add( (BattleAction) commander.pieces[ i ].actionList[ j ] );
			}
		}
		
		battleActionArray = new BattleAction[ battleActions.Count ];
		for ( int i=0; i<battleActionArray.Length; i++ ) {
			battleActionArray[ i ] = (BattleAction) battleActions[ i ];
		}
	}
}
