/*
 * Describes one win condition, fills it from a comma-separated line and tests battle actions
 * against it. Read takes the condition type from the first field, then, depending on the type, the
 * target or acting soldier, board coordinates, turn count and description. Evaluate is called with
 * an action, or with none for turn-count conditions. It sets hasMetRequirements when a capture, a
 * move onto the required tile or a passed turn count matches; nothing in this class resets it, so
 * once met it stays met.
 */
using System;
using UnityEngine;

public class VictoryCondition
{
    #region Properties

    public EVictoryType victoryType;
    public EVictorySoldier actingSoldierType;
    public EVictorySoldier targetSoldierType;
    public EVictoryTeam actingTeam;
    public EVictoryTeam targetTeam;

    public string actingSoldierId;
    public string targetSoldierId;

    public EChessPieceType actingPieceType;
    public EChessPieceType targetPieceType;

    public int boardX;
    public int boardY;
    public int count;

    private bool hasMetRequirements;
    private string description;

    #endregion Properties

    #region Methods

    public string GetDescription()
    {
        return description;
    }

    /// <summary>
    /// battleAction may be null: Capture and Reach then return at once, while TurnNumber needs no
    /// action.
    /// </summary>
    public void Evaluate(BattleAction battleAction = null)
    {
        switch (victoryType)
        {
            case EVictoryType.Capture:
                {
                    if (battleAction == null)
                    {
                        return;
                    }

                    if (battleAction.type.Equals(EBattleActionType.Capture))
                    {
                        // Only Any and Type are handled; a condition with any other soldier kind
                        // is never met by a capture.
                        switch (targetSoldierType)
                        {
                            case EVictorySoldier.Any:
                                hasMetRequirements = true;
                                break;
                            case EVictorySoldier.Type:
                                if (targetPieceType.Equals(battleAction.targetChessPieceType))
                                {
                                    hasMetRequirements = true;
                                }
                                break;
                        }
                    }
                }
                break;
            case EVictoryType.Reach:
                {
                    if (battleAction == null)
                    {
                        return;
                    }

                    bool matchBoardX = false;
                    // -1 acts as a wildcard, so boardX -1 with boardY 7 is met by reaching any
                    // column of row 7.
                    if (boardX == -1)
                    {
                        matchBoardX = true;
                    }
                    if (this.boardX == battleAction.primaryEndTile.boardCoordinates.x)
                    {
                        matchBoardX = true;
                    }

                    bool matchBoardY = false;
                    if (boardY == -1)
                    {
                        matchBoardY = true;
                    }
                    if (this.boardY == battleAction.primaryEndTile.boardCoordinates.y)
                    {
                        matchBoardY = true;
                    }

                    if (matchBoardX && matchBoardY)
                    {
                        // With Any, any piece reaching the tile meets the condition; otherwise the
                        // moving piece must be of actingPieceType.
                        if (actingSoldierType.Equals(EVictorySoldier.Any))
                        {
                            hasMetRequirements = true;
                        }
                        else if (actingPieceType.Equals(battleAction.primaryChessPiece.chessPieceType))
                        {
                            hasMetRequirements = true;
                        }
                    }
                }
                break;
            // The comparison is strictly greater, so with count 10 the condition is first met on
            // turn 11 of BattleData's turn number.
            case EVictoryType.TurnNumber:
                {
                    // see if the player will survive X turn
                    if (BattleData.Instance.turnNumber > count)
                    {
                        hasMetRequirements = true;
                    }
                }
                break;
        }
    }

    public bool HasMetRequirements()
    {
        return hasMetRequirements;
    }

    /// <summary>
    /// Expected layouts are Capture,&lt;Any|Type&gt;,&lt;piece&gt;,&lt;description&gt;;
    /// Reach,&lt;x&gt;,&lt;y&gt;,&lt;Any|Type&gt;,&lt;piece&gt;,&lt;description&gt;; and
    /// TurnNumber,&lt;count&gt;,&lt;description&gt;. CaptureAll and Checkmate take an optional
    /// description, and Sacrifice and Threaten only log an error. Fields are indexed directly, so
    /// each line needs every field of its layout, and a description cannot contain a comma.
    /// </summary>
    public void Read(string conditionString, bool printResultsToLog = false)
    {
        // Only the whole line is trimmed; spaces after commas stay inside the fields.
        conditionString = conditionString.Trim();
        string[] values = conditionString.Split(',');

        // An unrecognised first field gives Undefined, which no case below handles, so the other
        // fields keep their previous values.
        victoryType = GetEnumFromString.Parse<EVictoryType>(values[0], EVictoryType.Undefined);
        if (printResultsToLog)
        {
            Debug.Log("VictoryCondition:: Reading '" + conditionString + "'");
        }

        switch (victoryType)
        {
            case EVictoryType.Capture:
                {
                    ProcessCapture(values, printResultsToLog);
                }
                break;
            case EVictoryType.CaptureAll:
                {
                    if (values.Length > 1)
                    {
                        description = values[1];
                    }
                    else
                    {
                        description = "Capture all pieces";
                    }
                }
                break;
            case EVictoryType.Checkmate:
                {
                    if (values.Length > 1)
                    {
                        description = values[1];
                    }
                    else
                    {
                        description = "Checkmate";
                    }
                }
                break;
            case EVictoryType.Reach:
                {
                    ProcessReach(values, printResultsToLog);
                }
                break;
            case EVictoryType.Sacrifice:
                {
                    Debug.LogError("-- NOT SUPPORTED AT THIS TIME --");
                }
                break;
            case EVictoryType.Threaten:
                {
                    Debug.LogError("-- NOT SUPPORTED AT THIS TIME --");
                }
                break;
            case EVictoryType.TurnNumber:
                {
                    // A count that fails to parse becomes 0, so the condition is met once the turn
                    // number exceeds 0.
                    count = 0;
                    int.TryParse(values[1], out count);
                    description = values[2];
                }
                break;
        }
    }

    /// <summary>
    /// properties[2] is read only for Type, but properties[3] is always the description, so an Any
    /// line still needs an empty third field, as in Capture,Any,,Take any piece.
    /// </summary>
    private void ProcessCapture(string[] properties, bool printResultsToLog)
    {
        bool supported = true;

        targetSoldierType = GetEnumFromString.Parse<EVictorySoldier>(properties[1], EVictorySoldier.Undefined);
        if (targetSoldierType.Equals(EVictorySoldier.Any))
        {
            targetPieceType = EChessPieceType.None;
        }
        else if (targetSoldierType.Equals(EVictorySoldier.Type))
        {
            // An unknown piece name falls back to None.
            targetPieceType = GetEnumFromString.Parse<EChessPieceType>(properties[2], EChessPieceType.None);
        }
        else
        {
            // supported only affects the log output; the fields set so far are kept.
            supported = false;
        }

        description = properties[3];

        if (printResultsToLog)
        {
            Debug.Log("Victory Type: " + victoryType.ToString());
            Debug.Log("Soldier Type: " + targetSoldierType.ToString());
            Debug.Log("Piece Type: " + targetPieceType.ToString());
            Debug.Log("Description: " + description);

            if (!supported)
            {
                Debug.LogError("-- NOT SUPPORTED AT THIS TIME --");
            }
        }
    }

    /// <summary>
    /// Field 4 is read only for Type, but field 5 is always the description, as in
    /// Reach,-1,7,Any,,Reach row 7.
    /// </summary>
    private void ProcessReach(string[] properties, bool printResultsToLog)
    {
        bool supported = true;

        // A coordinate that fails to parse becomes 0, not the -1 wildcard.
        boardX = 0;
        int.TryParse(properties[1], out boardX);
        boardY = 0;
        int.TryParse(properties[2], out boardY);

        actingSoldierType = GetEnumFromString.Parse<EVictorySoldier>(properties[3], EVictorySoldier.Undefined);
        if (actingSoldierType.Equals(EVictorySoldier.Any))
        {
            actingPieceType = EChessPieceType.None;
        }
        else if (actingSoldierType.Equals(EVictorySoldier.Type))
        {
            actingPieceType = GetEnumFromString.Parse<EChessPieceType>(properties[4], EChessPieceType.None);
        }
        else
        {
            supported = false;
        }

        description = properties[5];

        if (printResultsToLog)
        {
            Debug.Log("Victory Type: " + victoryType.ToString());
            Debug.Log("Soldier Type: " + actingSoldierType.ToString());
            Debug.Log("Piece Type: " + actingPieceType.ToString());
            Debug.Log("@ Board X: " + boardX.ToString());
            Debug.Log("@ Board Y: " + boardY.ToString());
            Debug.Log("Description: " + description);

            if (!supported)
            {
                Debug.LogError("-- NOT SUPPORTED AT THIS TIME --");
            }
        }
    }

    #endregion Methods
}
