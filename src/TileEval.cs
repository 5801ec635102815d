/*
 * Scores each battle action by how central its end tile is and passes the score to AddEvaluation.
 */
using UnityEngine;

public class TileEval : ActionEvaluation
{
    #region Methods

    protected override void Evaluate(BattleAction battleAction)
    {
        float distanceToMidX = battleAction.primaryEndTile.x; // 0 -> 3   pos x: 4 -> 7
        if (distanceToMidX >= Board.Instance.SizeX * 0.5f)
        {
            distanceToMidX = Board.Instance.SizeX - distanceToMidX;       // 4 -> 1
        }
        else
        {
            distanceToMidX += 1;                                    // 1 -> 4      
        }

        float distanceToMidY = battleAction.primaryEndTile.y; // 0 -> 3   pos y: 4 -> 7
        if (distanceToMidY >= Board.Instance.SizeY * 0.5f)
        {
            distanceToMidY = Board.Instance.SizeY - distanceToMidY;       // 4 -> 1
        }
        else
        {
            distanceToMidY += 1;                                    // 1 -> 4      
        }

        // Averages the two distances and truncates. On an 8x8 board, tile (3,4) scores 4 and a
        // corner scores 1, while (0,3) gives (1+4)*0.5 = 2.5, truncated to 2.
        float tileValue = (int)((distanceToMidX + distanceToMidY) * 0.5f);
        AddEvaluation(battleAction, tileValue);
    }

    #endregion Methods
}
