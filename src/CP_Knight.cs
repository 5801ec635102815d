using UnityEngine;
using System.Collections;

public class CP_Knight :ChessPiece {

    public override void BuildActionList() {

        // clear out currently chached cached paths
        battlePaths = new BattlePath[0];


        actionList = new ArrayList();

        // test all 8 positions using the very smart BattleAction class
        AddBattleActionForBoardXY(x + 1, y + 2);
        AddBattleActionForBoardXY(x - 1, y + 2);

        AddBattleActionForBoardXY(x + 2, y + 1);
        AddBattleActionForBoardXY(x - 2, y + 1);

        AddBattleActionForBoardXY(x + 1, y - 2);
        AddBattleActionForBoardXY(x - 1, y - 2);

        AddBattleActionForBoardXY(x + 2, y - 1);
        AddBattleActionForBoardXY(x - 2, y - 1);


    }

    protected override void OnAwake() {
        chessPieceType = EChessPieceType.Knight;

    }


    // helper method for adding BattleActions
    void AddBattleActionForBoardXY(int x, int y) {

        BoardCoordinates targetCoordinates = new BoardCoordinates(x, y);

        if (targetCoordinates.AreValid()) {

            Tile targetTile = Board.Instance.GetTileAtBoardCoordinates(targetCoordinates);

            // check to see if this is a hole tile
            if (targetTile.tileType != ETileType.Normal) { return; }

            ChessPiece targetChessPiece = BattleData.Instance.GetChessPieceAtCoordinates(targetCoordinates);
            BattleAction battleAction = new BattleAction(this);

            // makes this BattleAction viable if it is actively used by a ChessPiece
            if (commander.isActive) {
                if (targetChessPiece == null) {
                    battleAction.SetMoveData(targetCoordinates);
                    actionList.Add(battleAction);
                }
                else if (targetChessPiece.CanBeCapturedBy(this)) {
                    battleAction.SetCaptureData(targetChessPiece);
                    actionList.Add(battleAction);
                }
            }
            // but also make the BattleAction useful as a viable engine option
            // in the case it can checkmate an enemy King
            else {

                // knights are great jumpers, so add the actionOptions
                battleAction.SetMoveOptionData(targetCoordinates);
                actionList.Add(battleAction);

                // add a capture option
                BattleAction battleActionAsCaptureOption = new BattleAction(this);
                battleActionAsCaptureOption.SetCaptureOptionData(targetCoordinates);
                actionList.Add(battleActionAsCaptureOption);
            }
        }
    }
}
