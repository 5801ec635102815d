using UnityEngine;

/// <summary>
/// Battle state that promotes a pawn. On entry it closes the open menu, removes and destroys the
/// pawn, and spawns the promotion effect on top of the pawn's begin tile. It then adds the piece
/// named by the action type to the active commander at that same tile. Process waits until the
/// effect object is destroyed and then goes to FinishAction; if the effect is never destroyed, the
/// state does not leave.
/// </summary>
public class BS_ActionPromote : BattleFiniteState
{
    BattleAction currentBattleAction;
    GameObject pawnPromotionFXObject;

    public BS_ActionPromote()
    {

    }

    protected override void OnEnter()
    {
        MenuManager.Instance.CloseActiveMenu();

        currentBattleAction = BattleData.Instance.GetCurrentBattleAction();
        // Destroy the pawn
        activeCommander.RemoveChessPiece(currentBattleAction.primaryChessPiece);
        Object.Destroy(currentBattleAction.primaryChessPiece.gameObject);

        // The begin tile is read after the pawn is destroyed; only the BattleAction's stored tile
        // is used, not the destroyed object.
        Tile primaryTile = currentBattleAction.primaryBeginTile;

        pawnPromotionFXObject =
        Instantiate(SharedChessPieceAssets.Instance.pawnPromotionFXPrefab,
            primaryTile.GetTopPosition(), SharedChessPieceAssets.Instance.pawnPromotionFXPrefab.transform.rotation);

        // Create the new piece
        switch (currentBattleAction.type)
        {
            case EBattleActionType.PromoteToBishop:
                activeCommander.AddChessPiece(EChessPieceType.Bishop, primaryTile.x, primaryTile.y);
                break;
            case EBattleActionType.PromoteToKnight:
                activeCommander.AddChessPiece(EChessPieceType.Knight, primaryTile.x, primaryTile.y);
                break;
            case EBattleActionType.PromoteToQueen:
                activeCommander.AddChessPiece(EChessPieceType.Queen, primaryTile.x, primaryTile.y);
                break;
            case EBattleActionType.PromoteToRook:
                activeCommander.AddChessPiece(EChessPieceType.Rook, primaryTile.x, primaryTile.y);
                break;
            // An action type that is not a promotion only logs an error. No new piece is added,
            // though the pawn is already gone.
            default:
                Debug.LogError("BS_ActionPromote does not recognized EBattleActionType."
                    + currentBattleAction.type.ToString());
                break;
        }
    }

    public override void Process()
    {
        // Wait for the FX animation to finish
        if (pawnPromotionFXObject == null)
        {
            BattleFSM.Instance.GoToState(EBattleState.FinishAction);
        }
    }

    protected override void OnExit()
    {
    }
}
