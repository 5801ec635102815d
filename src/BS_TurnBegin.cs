using UnityEngine;
using System.Collections;

public class BS_TurnBegin : BattleFiniteState {

	/// <summary>
	/// All the enemy paths that contain the king, used to check moves that would expose the King
	/// </summary>
	ArrayList enemyBattlePathsThatContainKing;
	/// <summary>
	/// All the enemy paths that can capture the king
	/// </summary>
	ArrayList enemyBattlePathsThatCanCaptureTheKing;
	/// <summary>
	/// All the enemy chess pieces that can capture the king with a move, used to detect check and limit the moves while in check
	/// </summary>
	ArrayList chessPiecesThatCanCaptureTheKing;

	public BS_TurnBegin () {
	}

	protected override void OnEnter () {
		MenuManager.Instance.GoToMenu( EMenuType.BattleHud, 0f, 0f );
		battleData.SetChessPieceArray( activeCommander.pieces, inactiveCommander.pieces );

		if ( inactiveCommander.pieces.Length == 0 ) {
			battleData.SetVictoriousCommanderId( activeCommander.id );
			battleFSM.GoToState( EBattleState.MatchResults );
			return;
		}

		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			Debug.Log( "BATTLE ACTION STEP: BUILD ACTION LIST FOR INACTIVE COMMANDER" );
		}
		inactiveCommander.BuildActionList();
		if ( App.Instance.debugBattleActionsLevel >= 2 ) {
			for ( int i=0; i<inactiveCommander.pieces.Length; i++ ) {
				Debug.Log( inactiveCommander.pieces[ i ].GetName() + " has " + inactiveCommander.pieces[ i ].actionList.Count + " moves" );
			}
		}

		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			Debug.Log( "BATTLE ACTION STEP: GET LIST OF CHESS PIECES THAT CAN CAPTURE THE KING" );
		}
		chessPiecesThatCanCaptureTheKing = GetListOfChessPiecesThatCanCaptureKing();
		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			for ( int i=0; i<chessPiecesThatCanCaptureTheKing.Count; i++ ) {
				Debug.Log( ((ChessPiece) chessPiecesThatCanCaptureTheKing[ i ]).GetName() + " has King in check" );
			}
		}
		BattleData.Instance.isActiveKingInCheck = chessPiecesThatCanCaptureTheKing.Count > 0;

		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			Debug.Log( "BATTLE ACTION STEP: BUILD ACTION LIST FOR ACTIVE COMMANDER" );
		}
		activeCommander.BuildActionList();
		if ( App.Instance.debugBattleActionsLevel >= 2 ) {
			for ( int i=0; i<activeCommander.pieces.Length; i++ ) {
				Debug.Log( activeCommander.pieces[ i ].GetName() + " has " + activeCommander.pieces[ i ].actionList.Count + " moves" );
			}
		}

		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			Debug.Log( "BATTLE ACTION STEP: GET PATHS THAT CONTAIN THE KING" );
		}
		enemyBattlePathsThatContainKing = GetListOfPathsThatContainKing();
		Debug.Log( enemyBattlePathsThatContainKing.Count + " paths contain the King" );
		if ( App.Instance.debugBattleActionsLevel > 0 ) {
			Debug.Log( "BATTLE ACTION STEP: REMOVE ACTIONS THAT EXPOSE THE KING" );
		}
		RemoveActionsThatExposeKing();

		if ( chessPiecesThatCanCaptureTheKing.Count > 0 ) {
			BattleData.Instance.isActiveKingInCheck = true;

			if ( App.Instance.debugBattleActionsLevel > 0 ) {
				Debug.Log( "BATTLE ACTION STEP: REMOVE ACTIONS DO NOT PREVENT CHECKMATE" );
			}
			RemoveActionsThatDoNotPreventCheckmate();
		}

		// Check for defeat
		int totalActiveCommanderBattleActions = 0;
		foreach ( ChessPiece chessPiece in activeCommander.pieces ) {
			totalActiveCommanderBattleActions += chessPiece.actionList.Count;
		}
		if ( totalActiveCommanderBattleActions == 0 ) {
			if ( chessPiecesThatCanCaptureTheKing.Count > 0 ) {
				// Checkmate
				activeCommander.GetKing().ShowEmote();
				BattleHud.Instance.SetWarning( "Checkmate! " + activeCommander.name + " has lost the game." );
				battleData.SetVictoriousCommanderId( inactiveCommander.id );
			} else if ( activeCommander.IsPlayer2() ) {
				// Stalemate game point to Player 1
				// This approximates the "repeated move" public rule,
				// which prevents the person with more pieces from
				// forcing pointless stalemates
				battleData.SetBattleScore( 2 );
				battleData.SetVictoriousCommanderId( 0 );
			} else {
				BattleHud.Instance.SetWarning( "Stalemate! The match is a draw." );
				battleData.SetVictoriousCommanderId( -1 );
			}
			battleFSM.GoToState( EBattleState.MatchResults );
			return;
		}


		if ( BattleData.Instance.isActiveKingInCheck ) {
			if ( ! activeCommander.isComputer ) {
				BattleHud.Instance.SetWarning( "Your King is in Check" );
			}
			activeCommander.GetKing().ShowEmote();
		} else {
			BattleHud.Instance.SetWarningVisible( false );
		}

		if ( activeCommander.isComputer ) {
			battleFSM.GoToState( EBattleState.WaitForComputerBattleAction );
		} else {
			battleFSM.GoToState( EBattleState.WaitForHumanSelectPiece );
		}
	}

	public override void Process () {
	}

	protected override void OnExit () {
	}

	private ArrayList GetListOfChessPiecesThatCanCaptureKing () {
		ArrayList kingAttackers = new ArrayList();
		ChessPiece king = activeCommander.GetKing();
		if ( king != null ) {
			foreach ( ChessPiece chessPiece in inactiveCommander.pieces ) {
				if ( chessPiece.CanCaptureAtBoardCoordinates( king.boardCoordinates ) ) {
					kingAttackers.Add( chessPiece );
				}
			}
		}
		return kingAttackers;
	}

	private ArrayList GetListOfPathsThatContainKing () {
		ArrayList pathsWithKing = new ArrayList();
		foreach ( ChessPiece chessPiece in inactiveCommander.pieces ) {
			foreach ( BattlePath battlePath in chessPiece.battlePaths ) {
				if ( battlePath.containsEnemyKing ) {
					pathsWithKing.Add( battlePath );
				}
			}
		}
		return pathsWithKing;
	}
	
	private void RemoveActionsThatDoNotPreventCheckmate () {
		// Loop through all ChessPieces that can capture the King
		foreach ( ChessPiece captureKingChessPiece in chessPiecesThatCanCaptureTheKing ) {
			
			// Loop through all ChessPieces to check which ones can prevent the ChessPiece from capturing the King
			foreach ( ChessPiece chessPiece in activeCommander.pieces ) {
				if ( App.Instance.debugBattleActionsLevel >= 2 ) {
					Debug.Log( chessPiece.GetName() + " has " + chessPiece.actionList.Count + " moves" );
				}

				// Loop backwards so it's safe to delete BattleActions in the list
				for ( int i=chessPiece.actionList.Count - 1; i>=0; i-- ) {
					BattleAction battleAction = (BattleAction) chessPiece.actionList[ i ];

					// Allow the BattleAction if it can capture the ChessPiece
					bool isRemoveable = true;
					if ( battleAction.CanCaptureAtBoardCoordinates( captureKingChessPiece.boardCoordinates ) ) {
						isRemoveable = false;
					}

					// Allow the BattleAction if it can block the InactiveCommander from using their BattlePath
					foreach ( BattlePath battlePath in captureKingChessPiece.battlePaths ) {
						if ( battlePath.canCaptureEnemyKing && battlePath.AreBoardCoordinatesInPathToEnemyKing( battleAction.primaryEndTile.boardCoordinates ) ) {
							isRemoveable = false;
						}
					}

					// Remove the BattleAction if it's not the King and the CaptureChessPiece can't be blocked by the ChessPiece
					if ( ! chessPiece.chessPieceType.Equals( EChessPieceType.King ) && isRemoveable ) {
						chessPiece.actionList.RemoveAt( i );
					}
				}
			}
		}
	}

	private void RemoveActionsThatExposeKing () {
		foreach ( ChessPiece chessPiece in activeCommander.pieces ) {
			if ( chessPiece.chessPieceType != EChessPieceType.King ) {
				// Remove the Actions that would put the King in Check
				chessPiece.ClearBattleActionsIfMovingWillPutKingInCheck( enemyBattlePathsThatContainKing );
				continue;
			}

			// Remove King moves that expose it to Check
			for ( int i=chessPiece.actionList.Count - 1; i>=0; i-- ) {
				BattleAction battleAction = (BattleAction) chessPiece.actionList[ i ];
				foreach( ChessPiece inactiveChessPiece in inactiveCommander.pieces ) {
					if ( inactiveChessPiece.CanCaptureAtBoardCoordinates( battleAction.primaryEndTile.boardCoordinates, chessPiece ) ) {
						chessPiece.actionList.RemoveAt( i );
						break;
					}
				}
			}
		}
	}

}
