/*
 * A per-player MonoBehaviour that owns one side's chess pieces and its selected piece, and applies
 * operations to all of them at once: building or clearing action lists, switching ActorInterface
 * states and finding which pieces can capture on a tile. AddChessPiece spawns and registers each
 * piece. Because pieces stays null until its first call, it must run before the methods that loop
 * over pieces.Length. SetPlayer2 sets the id (0 or 1) that the home row and rotations depend on,
 * and Update copies the selected piece's name and state into the battle HUD each frame while this
 * side is active.
 */
using System.Collections;
using UnityEngine;

public class Commander : MonoBehaviour
{
    #region Properties

    public int id { get; private set; }
    public ChessPiece selectedChessPiece { get; private set; }
    public ChessPiece[] pieces { get; private set; }
    public ArrayList startingPieces { get; set; }
    public VictoryCondition victoryCondition { get; set; }
    public Quaternion defaultSoldierRotation { get; private set; }
    public Quaternion iconRotation { get; private set; }
    public bool isActive;
    public bool isComputer;

    #endregion Properties

    #region Methods

    /// <summary>
    /// Spawns the prefab for the type at the origin with the prefab's own rotation. InstantMoveTo
    /// then places it on tile (x, y), and SetCommander ties it to this side.
    /// </summary>
    public void AddChessPiece(EChessPieceType type, int x, int y)
    {
        GameObject newSoldierPrefab = SoldierPrefabs.Instance.GetChessPieceObject(type);
        GameObject newSoldier = Instantiate(newSoldierPrefab, Vector3.zero, newSoldierPrefab.transform.rotation);
        ChessPiece chessPiece = newSoldier.GetComponent<ChessPiece>();
        chessPiece.InstantMoveTo(x, y);
        chessPiece.SetCommander(this);

        if (pieces == null)
        {
            pieces = new ChessPiece[1];
            pieces[0] = chessPiece;
        }
        else
        {
            // Grows the array by one through a temporary copy. With 3 pieces, pieces becomes
            // length 4, the old 3 are copied back, and the new piece lands at index 3.
            ChessPiece[] tempArray = new ChessPiece[pieces.Length];
            System.Array.Copy(pieces, tempArray, pieces.Length);
            pieces = new ChessPiece[pieces.Length + 1];
            System.Array.Copy(tempArray, pieces, tempArray.Length);
            pieces[pieces.Length - 1] = chessPiece;
        }
    }

    public void BuildActionList()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].BuildActionList();
        }
    }

    /// <summary>
    /// Only marks the target captured; this commander's pieces array is not changed here.
    /// </summary>
    public void CaptureChessPiece(ChessPiece targetChessPiece)
    {
        targetChessPiece.SetCaptured();
    }

    public void ClearBattleActions()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].ClearBattleActions();
        }
    }

    public void ClearSelectedPiece()
    {
        if (selectedChessPiece != null)
        {
            selectedChessPiece.SetSelected(false);
        }

        selectedChessPiece = null;
    }

    /// <summary>
    /// Every own piece except the selected one goes Inert unless some action in its actionList has
    /// the given piece as primaryChessPiece. This method uses actorInterface directly rather than
    /// looking the component up.
    /// </summary>
    public void DisablePiecesNotTargetedByChessPiece(ChessPiece chessPiece)
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            // do not disable the selected chess piece
            if (pieces[i].Equals(selectedChessPiece))
                continue;

            // check all my actions to if they should not be disabled
            bool isTargeted = false;
            for (int j = 0; j < pieces[i].actionList.Count; j++)
            {
                BattleAction battleAction = (BattleAction)pieces[i].actionList[j];
                if (battleAction.primaryChessPiece == chessPiece)
                {
                    isTargeted = true;
                }
            }
            if (isTargeted)
                continue;

            pieces[i].actorInterface.GoToState(EActorInterfaceState.Inert);
        }
    }

    /// <summary>
    /// Keeps the selected piece and any piece for which GetBattleActionTargetingThisPiece returns
    /// an action; every other piece goes Inert.
    /// </summary>
    public void DisablePiecesNotAttachedToBattleAction()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            // do not disable the selected chess piece
            if (pieces[i].Equals(selectedChessPiece))
                continue;

            // check if I have no actions that the selected chess piece targets
            if (pieces[i].GetBattleActionTargetingThisPiece() != null)
                continue;


            pieces[i].actorInterface.GoToState(EActorInterfaceState.Inert);
        }
    }
    
    /// <summary>
    /// The active side's pieces get AlertActor, and the other side's pieces get AlertPassive.
    /// </summary>
    public void EnableAllPieces()
    {
        if (isActive)
        {
            SetInterfaceStateForAllPieces(EActorInterfaceState.AlertActor);
        }
        else
        {
            SetInterfaceStateForAllPieces(EActorInterfaceState.AlertPassive);
        }
    }

    /// <summary>
    /// Player 2 starts on the far edge: on a board with SizeY 8 that is row 7, while player 1 uses
    /// row 0.
    /// </summary>
    public int GetHomeRow()
    {
        return IsPlayer2() ? Board.Instance.SizeY - 1 : 0;
    }

    /// <summary>
    /// Returns the first King in pieces, or null when there is none. A null pieces array is logged
    /// as an error and also yields null.
    /// </summary>
    public ChessPiece GetKing()
    {
        if (pieces == null)
        {
            Debug.LogError("Pieces have not been initialized");
            return null;
        }

        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i].chessPieceType.Equals(EChessPieceType.King))
            {
                return pieces[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Collects matches in an ArrayList while the count is unknown, then copies them into an
    /// exactly sized array. No match gives an empty array, not null.
    /// </summary>
    public ChessPiece[] GetChessPieces(EChessPieceType chessPieceType)
    {
        ArrayList temp = new ArrayList();
        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i].chessPieceType.Equals(chessPieceType))
            {
                temp.Add(pieces[i]);
            }
        }

        ChessPiece[] tempArray = new ChessPiece[temp.Count];
        for(int i = 0; i < tempArray.Length; i++)
        {
            tempArray[i] = (ChessPiece)temp[i];
        }

        return tempArray;
    }

    public string GetPlayerName()
    {
        return name;
    }

    public bool IsPlayer2()
    {
        return id == 1;
    }

    /// <summary>
    /// Expects the target to appear exactly once. The new array is one shorter and takes every
    /// other element in order, so removing b from [a, b, c] leaves [a, c].
    /// </summary>
    public void RemoveChessPiece(ChessPiece targetChessPiece)
    {
        if (pieces != null)
        {
            ChessPiece[] updated = new ChessPiece[pieces.Length - 1];
            int j = 0;
            for (int i = 0; i < pieces.Length; i++)
            {
                if (!pieces[i].Equals(targetChessPiece))
                {
                    updated[j] = pieces[i];
                    j++;
                }
            }

            pieces = new ChessPiece[updated.Length];
            System.Array.Copy(updated, pieces, updated.Length);
        }
    }

    public void SelectChessPiece(ChessPiece targetChessPiece)
    {
        selectedChessPiece = targetChessPiece;
    }

    public void SetIsComputer(bool isComputer)
    {
        this.isComputer = isComputer;
    }

    public void SetInterfaceStateForAllPieces(EActorInterfaceState newState)
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            ActorInterface actorInterface = pieces[i].gameObject.GetComponent<ActorInterface>();
            if (actorInterface)
            {
                actorInterface.GoToState(newState);
            }
            else
            {
                Debug.LogError("[" + pieces[i].gameObject.name + "] does not have an ActorInterface component");
            }
        }
    }

    /// <summary>
    /// Player 2's soldiers are turned 180 degrees about Y relative to player 1. Its icons keep the
    /// same 90-degree X tilt plus that Y turn.
    /// </summary>
    public void SetPlayer2(bool isPlayer2)
    {
        if (isPlayer2)
        {
            id = 1;
            defaultSoldierRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            iconRotation = Quaternion.Euler(90, 180, 0);
        }
        else
        {
            id = 0;
            defaultSoldierRotation = Quaternion.identity;
            iconRotation = Quaternion.Euler(90, 0, 0);
        }
    }

    /// <summary>
    /// Appends to the caller's list and creates it when null. The result is true whenever the list
    /// ends non-empty, so a list passed in with entries gives true even if no piece here can
    /// capture on the tile.
    /// </summary>
    public bool ThreatensTile(Tile tile, ref ArrayList threatPieceList)
    {
        if (threatPieceList == null)
        {
            threatPieceList = new ArrayList();
        }

        for (int i = 0; i < pieces.Length; i++)
        {
            if (pieces[i].CanCaptureAtBoardCoordinates(tile.boardCoordinates))
            {
                threatPieceList.Add(pieces[i]);
            }
        }

        return threatPieceList.Count > 0;
    }

    #endregion Methods

    #region MonoBehaviour

    void Awake()
    {
        startingPieces = new ArrayList();
    }

    /// <summary>
    /// Only the active commander writes to the HUD, showing its selected piece or blank text when
    /// nothing is selected.
    /// </summary>
    void Update()
    {
        if (isActive && BattleHud.Instance)
        {
            if (selectedChessPiece == null)
            {
                BattleHud.Instance.SetSoldierText(string.Empty);
                BattleHud.Instance.SetSoldierStateText(string.Empty);
            }
            else
            {
                BattleHud.Instance.SetSoldierText(selectedChessPiece.GetName());
                BattleHud.Instance.SetSoldierStateText(selectedChessPiece.GetStateName());
            }
        }
    }

    #endregion MonoBehaviour
}
