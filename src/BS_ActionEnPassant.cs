using UnityEngine;

/// <summary>
/// Battle state for en passant. The captured pawn is not on the destination tile, so it is removed
/// at once on entry instead of by collision. The moving pawn then walks to its end tile, and
/// FinishAction follows once it is idle.
/// </summary>
public class BS_ActionEnPassant : BattleFiniteState
{
    SoldierFSM soldierFSM;

    public BS_ActionEnPassant()
    {

    }

    protected override void OnEnter()
    {
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);

        BattleAction ba = BattleData.Instance.GetCurrentBattleAction();
        ChessPiece primary = ba.primaryChessPiece;
        ChessPiece target = ba.targetChessPiece;

        soldierFSM = primary.GetComponent<SoldierFSM>();
        soldierFSM.MoveToTile(ba.primaryEndTile, false);
        activeCommander.CaptureChessPiece(target);
    }

    public override void Process()
    {
        if (soldierFSM.currentStateName != ESoldierState.Idle)
        {
            return;
        }

        BattleFSM.Instance.GoToState(EBattleState.FinishAction);
    }

    protected override void OnExit()
    {
    }
}
