using UnityEngine;
using System.Collections;

public class CP_Pawn : ChessPiece {

    public override void BuildActionList() {

        // clear out currently chached cached paths
        battlePaths = new BattlePath[0];


        actionList = new ArrayList();

        BoardCoordinates upBoardCoordinates = new BoardCoordinates(x, y + forwardDirection);
        BoardCoordinates upUpBoardCoordinates = new BoardCoordinates(x, y + (forwardDirection * 2));

        BoardCoordinates upLeftBoardCoordinates = new BoardCoordinates(x - 1, y + forwardDirection);
        BoardCoordinates upRightBoardCoordinates = new BoardCoordinates(x + 1, y + forwardDirection);

        BoardCoordinates leftBoardCoordinates = new BoardCoordinates(x - 1, y);
        BoardCoordinates rightBoardCoordinates = new BoardCoordinates(x + 1, y);



        // the Pawn is a peculiar piece, it needs to know which commander its dealing with
        // to correctly interpret how it can move and capture
        if (commander.isActive) {
            // check forward move
            if (upBoardCoordinates.AreValid() && !BattleData.Instance.IsChessPieceAtCoordinates(upBoardCoordinates)) {

                // the upward position can be moved to, build a battle action for it
                if (IsTileNormal(upBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveData(upBoardCoordinates);
                    actionList.Add(battleAction);
                }

                // check two forward movement if Pawn has not moved
                if (!hasMoved && IsTileNormal(upBoardCoordinates) && upUpBoardCoordinates.AreValid() && IsTileNormal(upUpBoardCoordinates) && !BattleData.Instance.IsChessPieceAtCoordinates(upUpBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveData(upUpBoardCoordinates);
                    actionList.Add(battleAction);
                }
            }


            // check for captures
            CheckForActiveCapture(upLeftBoardCoordinates);
            CheckForActiveCapture(upRightBoardCoordinates);

            CheckForActiveEnPassant(leftBoardCoordinates);
            CheckForActiveEnPassant(rightBoardCoordinates);

        }


        // there is no Player1 or Player2, only Active Commander and Inactive Commander 
        // for this reason, if the current Pawn controlled by the Inactive Commander is not on.
        // it will give itself an InactiveCommander style interpretation of movement and capture
        // thus allowing it to be used by the Engine
        else {
            // add forward battle action if this tile is clear, but add it as an option if another minion is occuping
            if (!BattleData.Instance.IsChessPieceAtCoordinates(upBoardCoordinates)) {
                if (IsTileNormal(upBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveData(upBoardCoordinates);
                    actionList.Add(battleAction);
                }

                // no problem, we have a move to option 2 squares from here
                if (!hasMoved && upUpBoardCoordinates.AreValid() && IsTileNormal(upUpBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveOptionData(upUpBoardCoordinates);

                    // we do need to keep track of chessPieces its blocked by in the move option
                    // for future update of the Pawns battleAction list
                    if (BattleData.Instance.IsChessPieceAtCoordinates(upUpBoardCoordinates)) {
                        battleAction.SetBlockedByChessPiece(BattleData.Instance.GetChessPieceAtCoordinates(upUpBoardCoordinates));
                    }


                    actionList.Add(battleAction);
                }
            }
            else { // add the forward args, but remember to add the blockers!


                // add forward moves
                if (IsTileNormal(upBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveData(upBoardCoordinates);
                    battleAction.SetBlockedByChessPiece(BattleData.Instance.GetChessPieceAtCoordinates(upBoardCoordinates));
                    actionList.Add(battleAction);
                }

                // no problem, we have a move to option 2 squares from here
                if (!hasMoved && upUpBoardCoordinates.AreValid() && IsTileNormal(upUpBoardCoordinates) && !BattleData.Instance.IsChessPieceAtCoordinates(upUpBoardCoordinates)) {
                    BattleAction battleAction = new BattleAction(this);
                    battleAction.SetMoveOptionData(upUpBoardCoordinates);
                    battleAction.SetBlockedByChessPiece(BattleData.Instance.GetChessPieceAtCoordinates(upBoardCoordinates));
                    actionList.Add(battleAction);
                }

            }

            // check for capture
            if (upLeftBoardCoordinates.AreValid() && IsTileNormal(upLeftBoardCoordinates)) {
                BattleAction battleAction = new BattleAction(this);
                battleAction.SetCaptureOptionData(upLeftBoardCoordinates);
                actionList.Add(battleAction);
            }

            if (upRightBoardCoordinates.AreValid() && IsTileNormal(upRightBoardCoordinates)) {
                BattleAction battleAction = new BattleAction(this);
                battleAction.SetCaptureOptionData(upRightBoardCoordinates);
                actionList.Add(battleAction);
            }
        }
    }

    bool IsTileNormal(BoardCoordinates boardCoordinates) {
        return (Board.Instance.GetTileAtBoardCoordinates(boardCoordinates).tileType == ETileType.Normal);
    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.Pawn;
    }


    void CheckForActiveCapture(BoardCoordinates targetBoardCoordinates) {

        // the target coordinates must be valid
        ChessPiece targetChessPiece = BattleData.Instance.GetChessPieceAtCoordinates(targetBoardCoordinates);
        if (targetChessPiece == null) {return;}
        if (!targetChessPiece.CanBeCapturedBy(this)) {return;}

        // it's a target chesspiece! Add it to the actionList!
        BattleAction battleAction = new BattleAction(this);
        battleAction.SetCaptureData(targetChessPiece);
        actionList.Add(battleAction);
    }


    void CheckForActiveEnPassant(BoardCoordinates targetChessPieceBoardCoordinates) {

        // see if there is a target
        ChessPiece targetChessPiece = BattleData.Instance.GetChessPieceAtCoordinates(targetChessPieceBoardCoordinates);
        if (targetChessPiece == null) {return;}

        // target must be a pawn
        if (targetChessPiece.chessPieceType != EChessPieceType.Pawn) {return;}

        // target must not belong to our commander
        if (targetChessPiece.commander == commander) {return;}

        // the previous battle action must not be null
        BattleAction previousBattleAction = BattleData.Instance.GetPreviousBattleAction();
        if (previousBattleAction == null) {return;}

        // previous battle action's primaryChessPiece must be our target chessPiece
        if (targetChessPiece != previousBattleAction.primaryChessPiece) {return;}

        // the previous battle action must have been a move
        if (previousBattleAction.type != EBattleActionType.Move) {return;}


        // the pawn must have moved directly up 2 tiles
        int directYMove = Mathf.Abs(targetChessPiece.y - previousBattleAction.primaryBeginTile.y);
        if (directYMove != 2) {return;}

        BattleAction battleAction = new BattleAction(this);

        BoardCoordinates targetBoardCoordinates = new BoardCoordinates(
            targetChessPieceBoardCoordinates.x,
            targetChessPieceBoardCoordinates.y + forwardDirection);

        battleAction.SetEnPassantData(targetBoardCoordinates, targetChessPiece);
        actionList.Add(battleAction);


    }



}
