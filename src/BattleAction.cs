/*
 * Describes one candidate action for a chess piece: its kind, the battle state that plays it out,
 * the tiles and pieces it involves, the tile icons to show and an accumulated score. After
 * construction, one of the Set...Data methods fills these fields for the chosen kind.
 * SetBlockedByChessPiece can later downgrade the action to a blocked option. AddEvaluation sums
 * labelled scores. Activate hands the action to BattleData as the current one.
 */
using UnityEngine;
using System.Collections;

public class BattleAction {

	const int CAPTURE = 75;
	const int NEUTRAL_MOVE = 50;
	const int MOVE_OUT_OF_THREAT = 60;
	const int MOVE_INTO_THREAT = 10;

	/// <summary>
	/// One labelled score recorded by AddEvaluation, kept so GetEvaluationDescription can list each
	/// contribution.
	/// </summary>
	private class EvaluationResult {
		public string evaluationType;
		public float score;

		public EvaluationResult ( string evaluationType, float score ) {
			this.evaluationType = evaluationType;
			this.score = score;
		}
	}

	public EBattleActionType type {get; private set;}
	public EBattleState battleState {get; private set;}
	public ChessPiece primaryChessPiece {get; private set;}
	public Tile primaryBeginTile {get; private set;}
	public Tile primaryEndTile {get; private set;}
	public ChessPiece targetChessPiece {get; private set;}
	public Tile targetBeginTile {get; private set;}
	public Tile targetEndTile {get; private set;}
	public EChessPieceType targetChessPieceType {get; private set;}

	public ChessPiece secondaryChessPiece {get; private set;}
	public Tile secondaryBeginTile {get; private set;}
	public Tile secondaryEndTile {get; private set;}

	public ChessPiece blockingChessPiece {get; private set;}

	public Quaternion tileIconRotation {get; private set;}

	public ETileIcon dimTileIcon {get; private set;}
	public ETileIcon litTileIcon {get; private set;}

	/// <summary>
	/// Sum of every recorded evaluation score. It stays 0 until the first AddEvaluation.
	/// </summary>
	public float score {get; private set;}

	BattleAction.EvaluationResult[] evaluationResults;

	/// <summary>
	/// The begin tile is taken from the piece's coordinates at construction. The Set...Data methods
	/// set the end tile and may reset the begin tile.
	/// </summary>
	public BattleAction ( ChessPiece primaryChessPiece ) {
		this.primaryChessPiece = primaryChessPiece;
		primaryBeginTile = Board.Instance.GetTileAtBoardCoordinates( primaryChessPiece.boardCoordinates );
		tileIconRotation = primaryChessPiece.commander.iconRotation;
	}

	public void Activate () {
		BattleData.Instance.SetCurrentBattleAction( this );
		// Marks the piece as having moved as soon as the action is activated.
		primaryChessPiece.hasMoved = true;
	}
	
	public void AddEvaluation ( string evaluationType, float evaluationScore ) {
		BattleAction.EvaluationResult evaluationResult = new BattleAction.EvaluationResult( evaluationType, evaluationScore );

		// The first evaluation seeds the array and the score directly. Later ones grow the array
		// by one and recompute the total. For example, AddEvaluation with Tile 50 gives a score of
		// 50, and a following Capture 75 gives 125.
		if ( evaluationResults == null ) {
			evaluationResults = new EvaluationResult[1]{ evaluationResult };
			score = evaluationScore;
			return;
		}

		System.Array.Resize( ref evaluationResults, evaluationResults.Length + 1 );
		evaluationResults[ evaluationResults.Length - 1 ] = evaluationResult;

		score = 0f;
		for ( int i=0; i<evaluationResults.Length; i++ ) {
			score += evaluationResults[ i ].score;
		}
	}

	public bool DoBoardCoordinatesBlockPath ( BoardCoordinates coordinates ) {
		// Knights, kings and pawns never report a blocking square here. Other pieces check whether
		// the coordinates match any tile returned between their begin and end tiles.
		if ( primaryChessPiece.chessPieceType.Equals( EChessPieceType.Knight ) ) {
			return false;
		}

		if ( primaryChessPiece.chessPieceType.Equals( EChessPieceType.King ) ) {
			return false;
		}

		if ( primaryChessPiece.chessPieceType.Equals( EChessPieceType.Pawn ) ) {
			return false;
		}
		ArrayList tilesBetween = Board.Instance.GetTilesBetweenBoardCoordinates( primaryBeginTile.boardCoordinates, primaryEndTile.boardCoordinates, false, false );
		for ( int i=0; i<tilesBetween.Count; i++ ) {
			if ( ( (Tile) tilesBetween[ i ] ).boardCoordinates.Equals( coordinates ) ) {
				return true;
			}
		}
		return false;
	}

	public string GetEvaluationDescription () {
		// Produces the upper-cased type on the first line, then one "label: score" line per
		// evaluation with no trailing newline; for example CAPTURE, then Tile: 50, then Capture:
		// 75.
		string result = type.ToString().ToUpper() + "\n";
		if ( evaluationResults == null ) {
			result += "Not Evaluated";
		} else {
			for ( int i=0; i<evaluationResults.Length; i++ ) {
				result += evaluationResults[ i ].evaluationType + ": " + evaluationResults[ i ].score;
				if ( i < evaluationResults.Length - 1 ) {
					result += "\n";
				}
			}
		}
		return result;
	}

	public void SetIsActiveOption ( bool isActive ) {
		if ( primaryEndTile == null ) {
			Debug.LogError( "BattleAction [" + ToString() + "] has no primary End Tile" );
		}
		// Registers this action on its end tile and on any target piece, or clears both
		// registrations with null.
		if ( isActive ) {
			primaryEndTile.SetAsTargetForBattleAction( this );
			if ( targetChessPiece != null ) {
				targetChessPiece.SetAsTargetForBattleAction( this );
			}
		} else {
			primaryEndTile.SetAsTargetForBattleAction( null );
			if ( targetChessPiece != null ) {
				targetChessPiece.SetAsTargetForBattleAction( null );
			}
		}
	}

	public void SetBlockedByChessPiece ( ChessPiece blockingChessPiece ) {
		if ( type == EBattleActionType.None ) {
			Debug.LogError( primaryChessPiece.GetName() + ": BattleActionType must be set before marking it as blocked" );
			return;
		}
		if ( blockingChessPiece == null ) {
			Debug.LogError( "Tried to set null piece as blocking chess piece" );
		}
		// Capture kinds become BlockedCaptureOption and move kinds become BlockedMoveOption. Any
		// other type keeps its value and only logs, but the blocker below is still recorded.
		switch ( type ) {
		case EBattleActionType.CaptureOption:
		case EBattleActionType.Capture:
			type = EBattleActionType.BlockedCaptureOption;
			break;
			
		case EBattleActionType.MoveOption:
		case EBattleActionType.Move:
			if ( primaryEndTile == null ) {
				Debug.Log( "what?" );
			}
			type = EBattleActionType.BlockedMoveOption;
			break;

		default:
			Debug.LogError( primaryChessPiece.GetName() + ": EBattleActionType." + type.ToString() + " can't be blocked" );
			break;
		}
		this.blockingChessPiece = blockingChessPiece;
	}

	public void SetCaptureData ( ChessPiece targetChessPiece ) {
		// Only a piece of the currently active commander gets a real Capture with a battle state
		// and icons. A piece of the other commander gets only a MoveOption.
		if ( primaryChessPiece.commander == BattleFSM.Instance.GetActiveCommander() ) {
			type = EBattleActionType.Capture;
			battleState = EBattleState.ActionCapture;
			dimTileIcon = ETileIcon.CanCaptureHere;
			litTileIcon = ETileIcon.WillCaptureHere;
		} else {
			type = EBattleActionType.MoveOption;
		}

		this.targetChessPiece = targetChessPiece;
		targetChessPieceType = targetChessPiece.chessPieceType;
		primaryBeginTile = primaryChessPiece.GetTile();
		// The capture ends on the target's own tile, so the end tile and the target's begin tile
		// are the same tile.
		primaryEndTile = targetChessPiece.GetTile();			
		targetBeginTile = targetChessPiece.GetTile();
	}

	public void SetCaptureOptionData ( BoardCoordinates targetCoordinates ) {
		ChessPiece targetChessPiece = BattleData.Instance.GetChessPieceAtCoordinates( targetCoordinates );
		if ( targetChessPiece != null ) {
			SetCaptureData( targetChessPiece );
		} else {
			primaryEndTile = Board.Instance.GetTileAtBoardCoordinates( targetCoordinates );
		}
		// This is set after SetCaptureData, so the type ends as CaptureOption even when a piece
		// sits there. The battle state and icons set by SetCaptureData for the active commander
		// are kept.
		type = EBattleActionType.CaptureOption;
	}

	public void SetCastleData ( BoardCoordinates kingMoveToCoordinates, ChessPiece rook, BoardCoordinates rookMoveToCoordinates ) {
		type = EBattleActionType.Castle;
		battleState = EBattleState.ActionCastle;
		// The king's destination is the primary end tile. The rook's start and destination are
		// kept as the secondary tiles.
		primaryEndTile = Board.Instance.GetTileAtBoardCoordinates( kingMoveToCoordinates );
		dimTileIcon = ETileIcon.CastleOption;
		litTileIcon = ETileIcon.CastleTarget;

		secondaryChessPiece = rook;
		secondaryBeginTile = Board.Instance.GetTileAtBoardCoordinates( rook.boardCoordinates );
		secondaryEndTile = Board.Instance.GetTileAtBoardCoordinates( rookMoveToCoordinates );
	}

	public void SetEnPassantData ( BoardCoordinates moveToCoordinates, ChessPiece targetPawn ) {
		type = EBattleActionType.EnPassant;
		battleState = EBattleState.ActionEnPassant;
		primaryEndTile = Board.Instance.GetTileAtBoardCoordinates( moveToCoordinates );
		dimTileIcon = ETileIcon.EnPassantOption;
		litTileIcon = ETileIcon.EnPassantTarget;
		
		// The captured pawn is not on the destination tile, so its own tile is stored separately
		// as the target's begin tile.
		targetChessPiece = targetPawn;
		targetBeginTile = Board.Instance.GetTileAtBoardCoordinates( targetPawn.boardCoordinates );
	}

	public void SetMoveData ( BoardCoordinates targetCoordinates ) {
		type = EBattleActionType.Move;
		battleState = EBattleState.ActionMove;
		dimTileIcon = ETileIcon.CanMoveHere;
		litTileIcon = ETileIcon.WillMoveHere;
		primaryBeginTile = primaryChessPiece.GetTile();
		primaryEndTile = Board.Instance.GetTileAtBoardCoordinates( targetCoordinates );
	}
	
	public void SetMoveOptionData ( BoardCoordinates targetCoordinates ) {
		// Unlike SetMoveData, no battle state or icons are set here, so those keep their current
		// values.
		type = EBattleActionType.MoveOption;
		primaryEndTile = Board.Instance.GetTileAtBoardCoordinates( targetCoordinates );
	}
	
	public void SetPromotionType ( EBattleActionType promotionBattleActionType ) {
		switch ( promotionBattleActionType ) {
		case EBattleActionType.PromoteToBishop:
		case EBattleActionType.PromoteToKnight:
		case EBattleActionType.PromoteToQueen:
		case EBattleActionType.PromoteToRook:
			type = promotionBattleActionType;
			battleState = EBattleState.ActionPromote;
			// Promotion happens in place, so begin and end are both the piece's current tile. An
			// invalid type only logs and leaves the action unchanged.
			primaryBeginTile = primaryChessPiece.GetTile();
			primaryEndTile = primaryChessPiece.GetTile();
			break;

		default:
			Debug.LogError( primaryChessPiece.GetName() + ": EBattleActionType." + promotionBattleActionType.ToString() + " is not a valid promotion type" );
			break;
		}
	}

	public override string ToString () {
		string write = primaryChessPiece.GetName() + " : " + type.ToString();
		write += " [score " + score + "]";
		// Relies on Tile's implicit bool conversion to skip the coordinates when no end tile is
		// set.
		if ( primaryEndTile ) {
			write += " " + primaryEndTile.boardCoordinates.ToString();
		}
		if ( type.Equals( EBattleActionType.Castle ) ) {
			write += " (" + secondaryChessPiece.name + " to " + secondaryEndTile.boardCoordinates.ToString() + ")";
		}
		if ( type.Equals( EBattleActionType.BlockedCaptureOption ) ) {
			write += " (blocked by " + blockingChessPiece.GetName() + ")";
		}
		return write;
	}

	public bool CanCaptureAtBoardCoordinates ( BoardCoordinates targetCoordinates ) {
		// Returns true only for CaptureOption or Capture types whose end tile matches.
		// BlockedCaptureOption and all move types return false. TurnBegin relies on this to keep
		// actions that take a checking piece.
		if ( targetCoordinates.Equals( primaryEndTile.boardCoordinates ) ) {
			if ( type.Equals( EBattleActionType.CaptureOption ) || type.Equals( EBattleActionType.Capture ) ) {
				return true;
			}
		}
		return false;
	}

	public Vector3 GetTargetPosition () {
		return primaryEndTile.GetTopPosition();
	}

	/// <summary>
	/// Returns true if the the BattleAction would capture the enemy king
	/// </summary>
	/// <returns><c>true</c>, if the targeted ChessPiece is an enemy of the primaryChessPiece and it's the king, <c>false</c> otherwise.</returns>
	public bool IsEnemyKingTheTarget () {
		if ( targetChessPiece == null ) {
			return false;
		}
		if ( ! targetChessPiece.chessPieceType.Equals( EChessPieceType.King ) ) {
			return false;
		}
		if ( targetChessPiece.commander == primaryChessPiece.commander ) {
			return false;
		}
		return true;
	}

	public bool IsTargetChessPiece ( ChessPiece chessPiece ) {
		if ( targetChessPiece == null ) {
			return false;
		}
		return targetChessPiece.Equals( chessPiece );
	}

	public void SetHostsEnabled ( bool isEnabled ) {
		// Behaves like SetIsActiveOption when enabling. Disabling clears the tile through
		// ClearBattleAction instead of passing null.
		if ( isEnabled ) {
			primaryEndTile.SetAsTargetForBattleAction( this );
			if ( targetChessPiece != null ) {
				targetChessPiece.SetAsTargetForBattleAction( this );
			}
		} else {
			primaryEndTile.ClearBattleAction();
			if ( targetChessPiece != null ) {
				targetChessPiece.SetAsTargetForBattleAction( null );
			}
		}
	}

	/// <summary>
	/// Also registers this action on the new target, so the target must not be null.
	/// </summary>
	public void SetTargetChessPiece ( ChessPiece targetChessPiece ) {
		this.targetChessPiece = targetChessPiece;
		targetChessPiece.SetAsTargetForBattleAction( this );
	}

	/// <summary>
	/// Returns true if the BattleAction is a capture
	/// </summary>
	/// <returns><c>true</c>, if the BattleAction type is Capture, <c>false</c> otherwise.</returns>
	public bool StopsActingChessPiece () {
		if ( type.Equals( EBattleActionType.Capture ) ) {
			return true;
		}
		return false;
	}

}
