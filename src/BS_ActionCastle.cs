using UnityEngine;

/// <summary>
/// Battle state for castling: the king (primary piece) and rook (secondary piece) move at the same
/// time to their end tiles, with all pieces inert. Process waits until both are idle before going
/// to FinishAction.
/// </summary>
public class BS_ActionCastle : BattleFiniteState
{
    SoldierFSM kingFSM;
    SoldierFSM rookFSM;

    public BS_ActionCastle()
    {
    }

    protected override void OnEnter()
    {
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);

        BattleAction ba = BattleData.Instance.GetCurrentBattleAction();

        ChessPiece primary = ba.primaryChessPiece;
        kingFSM = primary.GetComponent<SoldierFSM>();
        kingFSM.MoveToTile(ba.primaryEndTile, false);

        ChessPiece secondary = ba.secondaryChessPiece;
        rookFSM = secondary.GetComponent<SoldierFSM>();
        rookFSM.MoveToTile(ba.secondaryEndTile, false);
    }

    public override void Process()
    {
        if (kingFSM.currentStateName != ESoldierState.Idle)
        {
            return;
        }

        if (rookFSM.currentStateName != ESoldierState.Idle)
        {
            return;
        }

        BattleFSM.Instance.GoToState(EBattleState.FinishAction);
    }

    protected override void OnExit()
    {
    }
}
