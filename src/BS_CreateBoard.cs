using UnityEngine;

/// <summary>
/// Battle state that sizes the board from battleData and sets the type of each listed special tile.
/// It then moves straight to CreatePieces from OnEnter.
/// </summary>
public class BS_CreateBoard : BattleFiniteState
{
    public BS_CreateBoard()
    {

    }

    protected override void OnEnter()
    {
        Board.Instance.Initialize(battleData.boardSizeX, battleData.boardSizeY);

        for (int i = 0; i < battleData.specialBoardTiles.Count; i++)
        {
            // Each entry is "type,x,y", trimmed and lowercased, and the type is matched against
            // ETileType names without regard to case. For example "<type>,3,4" sets tile (3,4).
            // Casting loop indexes to ETileType assumes the enum values run from 0 without gaps,
            // and a number that fails to parse becomes 0.
            string tileData = (string)battleData.specialBoardTiles[i];
            tileData = tileData.Trim();
            tileData = tileData.ToLower();
            string[] tileDataSplit = tileData.Split(',');

            for (int j = 0; j < System.Enum.GetValues(typeof(ETileType)).Length; j++)
            {
                ETileType tileType = (ETileType)j;
                if (tileType.ToString().ToLower().Equals(tileDataSplit[0]))
                {
                    int x = 0;
                    int.TryParse(tileDataSplit[1], out x);
                    int y = 0;
                    int.TryParse(tileDataSplit[2], out y);
                    Board.Instance.GetTileAtXY(x, y).SetType(tileType);
                }
            }
        }

        battleFSM.GoToState(EBattleState.CreatePieces);
    }

    public override void Process()
    {

    }

    protected override void OnExit()
    {
    }
}
