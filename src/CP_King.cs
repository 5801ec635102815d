using UnityEngine;
using System.Collections;

public class CP_King :ChessPiece {

    public override void BuildActionList() {
        battlePaths = new BattlePath[8];
        AddBattlePathForDirection(0, 0, 1, 1);
        AddBattlePathForDirection(1, 0, -1, 1);
        AddBattlePathForDirection(2, 1, 0, 1);
        AddBattlePathForDirection(3, -1, 0, 1);
        AddBattlePathForDirection(4, 1, 1, 1);
        AddBattlePathForDirection(5, -1, 1, 1);
        AddBattlePathForDirection(6, 1, -1, 1);
        AddBattlePathForDirection(7, -1, -1, 1);
        SetBattleActionsUsingBattlePaths();

        // Castle Battle Action ===========================================
        // this commander needs to be the currently active one
        if (!commander.isActive) {return;}

        // the active King is not in check
        if (commander.isActive && BattleData.Instance.isActiveKingInCheck) {return;}

        // this King cannot have previously moved
        if (hasMoved) {return;}



        // find all rooks that have not moved
        ArrayList validRooks = new ArrayList();
        ChessPiece[] rooks = commander.GetChessPieces(EChessPieceType.Rook);
        for (int i = 0; i < rooks.Length; i++) {

            BoardCoordinates rookBoardCoordinates = rooks[i].boardCoordinates;

            // the target rook must not have moved yet
            if (rooks[i].hasMoved) { continue; }

            // check along the x axis
            if (rookBoardCoordinates.y != boardCoordinates.y) { continue; }

            // the tiles must be empty in between them
            ChessPiece[] chessPiecesBetweenKingAndRook = BattleData.Instance.GetChessPiecesBetweenBoardCoordinates(boardCoordinates, rookBoardCoordinates, false, false);
            if (chessPiecesBetweenKingAndRook.Length > 0) { continue; }


            // the tiles must not be threatended

            // find direction rook is from this king
            float directionXValue = rookBoardCoordinates.x - boardCoordinates.x;
            int directionSign = (directionXValue < 0) ? -1: 1;

            // get the 2 tiles that the king will be using
            ArrayList kingTiles = Board.Instance.GetTilesInDirection(boardCoordinates, directionSign, 0, 2, false);
            bool isAtLeastOneTileThreatened = false;
            for (int j = 0; j < kingTiles.Count; j++) {

                // for every tile the King will use, see if it is threatened
                // if so, the Rook must not be used for castling
                ArrayList piecesThreateningTile = new ArrayList();
                Tile kingTile = (Tile) kingTiles[j];
                if (BattleFSM.Instance.GetInactiveCommander().ThreatensTile(kingTile, ref piecesThreateningTile)) {
                    isAtLeastOneTileThreatened = true;
                }
            }
            
            if (isAtLeastOneTileThreatened) {continue;}

            // this Rook can be castled with
            validRooks.Add(rooks[i]);
        }


        for (int i = 0; i < validRooks.Count; i++) {
            ChessPiece rookChessPiece = (ChessPiece) validRooks[i];

            float directionXValue = rookChessPiece.boardCoordinates.x - boardCoordinates.x;
            int directionSign = (directionXValue < 0) ? -1: 1;

            BoardCoordinates newKingBoardCoordinates = new BoardCoordinates(boardCoordinates.x + (directionSign * 2), boardCoordinates.y);
            BoardCoordinates newRookBoardCoordinates = new BoardCoordinates(newKingBoardCoordinates.x - directionSign, newKingBoardCoordinates.y);

            BattleAction castleBattleAction = new BattleAction(this);
            castleBattleAction.SetCastleData(
                newKingBoardCoordinates,
                rookChessPiece,
                newRookBoardCoordinates
            );
            actionList.Add(castleBattleAction);

        }


    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.King;
    }
}
