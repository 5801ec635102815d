using UnityEngine;

/// <summary>
/// Battle state that places each commander's starting pieces, first the active one and then the
/// inactive one, in OnEnter. Process moves on to WatchBoardSetup on the next update.
/// </summary>
public class BS_CreatePieces : BattleFiniteState
{
    public BS_CreatePieces()
    {
    }

    protected override void OnEnter()
    {
        CreatePiecesForCommander(activeCommander);
        CreatePiecesForCommander(inactiveCommander);
    }

    public override void Process()
    {
        battleFSM.GoToState(EBattleState.WatchBoardSetup);
    }

    protected override void OnExit()
    {
    }

    // A chess piece at position (2,3) has the saved data 2,3,Pawn
    private void CreatePiecesForCommander(Commander commander)
    {
        // Piece type names are taken from EChessPieceType by index, which assumes its values run
        // from 0 without gaps.
        string[] pieceNames = new string[System.Enum.GetValues(typeof(EChessPieceType)).Length];
        for (int i = 0; i < pieceNames.Length; i++)
        {
            pieceNames[i] = ((EChessPieceType)i).ToString();
        }

        foreach (string datum in commander.startingPieces)
        {
            // Each entry is "x,y,Type", and the type name must match exactly, including case. For
            // example "0,7,Rook" adds a Rook at (0,7). A name that doesn't match, or "None", is
            // logged and skipped; coordinates that fail to parse become 0.
            string[] chessPieceData = datum.Split(',');
            int x = 0;
            int.TryParse(chessPieceData[0], out x);
            int y = 0;
            int.TryParse(chessPieceData[1], out y);
            EChessPieceType type = EChessPieceType.None;
            for (int i = 0; i < pieceNames.Length; i++)
            {
                if (chessPieceData[2].Equals(pieceNames[i]))
                {
                    type = (EChessPieceType)i;
                    break;
                }
            }

            if (type == EChessPieceType.None)
            {
                Debug.LogError("Could not identify starting piece data: " + datum);
            }
            else
            {
                commander.AddChessPiece(type, x, y);
            }
        }
    }
}
