using UnityEngine;

/// <summary>
/// Battle state for a plain move: all pieces are inert while the primary piece walks to its end
/// tile. Process advances to FinishAction once the piece is idle again.
/// </summary>
public class BS_ActionMove : BattleFiniteState
{
    SoldierFSM primarySoldierFSM;

    public BS_ActionMove()
    {
    }

    protected override void OnEnter()
    {
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);

        BattleAction ba = BattleData.Instance.GetCurrentBattleAction();
        Tile toTile = ba.primaryEndTile;

        primarySoldierFSM = ba.primaryChessPiece.GetComponent<SoldierFSM>();
        primarySoldierFSM.MoveToTile(toTile, false);
    }

    public override void Process()
    {
        if (primarySoldierFSM.currentStateName != ESoldierState.Idle)
        {
            return;
        }

        BattleFSM.Instance.GoToState(EBattleState.FinishAction);
    }

    protected override void OnExit()
    {
    }
}
