using UnityEngine;
using System.Collections;

/// <summary>
/// The squares a ChessPiece reaches in one direction, with the pieces standing on them, used to find check, pins and blocks
/// </summary>
public class BattlePath {

	public ChessPiece chessPiece { get; private set; }
	public ArrayList boardCoordinatesList { get; private set; }
	public ArrayList chessPieces { get; private set; }
	public bool containsEnemyKing { get; private set; }
	public bool canCaptureEnemyKing { get; private set; }

	private int enemyKingIndex = -1;

	public BattlePath ( ChessPiece chessPiece, int directionX, int directionY, int maxSteps ) {
		this.chessPiece = chessPiece;
		boardCoordinatesList = new ArrayList();
		chessPieces = new ArrayList();

		BoardCoordinates boardCoordinates = new BoardCoordinates( chessPiece.x + directionX, chessPiece.y + directionY );
		while ( boardCoordinatesList.Count < maxSteps && boardCoordinates.AreValid() ) {
			if ( Board.Instance.GetTileAtBoardCoordinates( boardCoordinates ).tileType != ETileType.Normal ) {
				break;
			}

			ChessPiece pathChessPiece = BattleData.Instance.GetChessPieceAtCoordinates( boardCoordinates );
			if ( enemyKingIndex < 0 && pathChessPiece != null && pathChessPiece.chessPieceType == EChessPieceType.King && pathChessPiece.commander != chessPiece.commander ) {
				enemyKingIndex = boardCoordinatesList.Count;
			}
			boardCoordinatesList.Add( boardCoordinates );
			chessPieces.Add( pathChessPiece );

			boardCoordinates = new BoardCoordinates( boardCoordinates.x + directionX, boardCoordinates.y + directionY );
		}

		containsEnemyKing = enemyKingIndex >= 0;
		canCaptureEnemyKing = containsEnemyKing && GetChessPiecesInPathToEnemyKing().Count == 0;
	}

	/// <summary>
	/// Returns true if the BoardCoordinates lie between the ChessPiece and the enemy King on this path
	/// </summary>
	public bool AreBoardCoordinatesInPathToEnemyKing ( BoardCoordinates targetCoordinates ) {
		for ( int i=0; i<enemyKingIndex; i++ ) {
			if ( boardCoordinatesList[ i ].Equals( targetCoordinates ) ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The ChessPieces standing between the ChessPiece and the enemy King, nearest first; a lone one is pinned
	/// </summary>
	public ArrayList GetChessPiecesInPathToEnemyKing () {
		ArrayList piecesInPath = new ArrayList();
		for ( int i=0; i<enemyKingIndex; i++ ) {
			if ( chessPieces[ i ] != null ) {
				piecesInPath.Add( chessPieces[ i ] );
			}
		}
		return piecesInPath;
	}
}
