/*
 * Battle state that plays a capture. It makes all pieces inert, arms the attacker and target for
 * collision, and walks the attacker onto the target's tile; when the collision reports the
 * capture, ChessPieceCaptured removes the target. Process waits for the attacker to go idle, then
 * moves on to FinishAction.
 */
using UnityEngine;

public class BS_ActionCapture : BattleFiniteState
{
    SoldierFSM soldierFSM;

    public BS_ActionCapture()
    {

    }

    public void ChessPieceCaptured()
    {
        activeCommander.CaptureChessPiece(battleData.GetCurrentBattleAction().targetChessPiece);
    }

    protected override void OnEnter()
    {
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);

        BattleAction ba = BattleData.Instance.GetCurrentBattleAction();
        ChessPiece primary = ba.primaryChessPiece;
        ChessPiece target = ba.targetChessPiece;

        primary.soldierCollision.PrepareToCapture(target.gameObject);
        target.soldierCollision.PrepareToBeCapturedBy(primary.gameObject);
        // Registers this state's object to be told when the target is captured.
        target.soldierCollision.NotifyWhenCaptured(gameObject);

        soldierFSM = primary.GetComponent<SoldierFSM>();
        soldierFSM.MoveToTile(ba.primaryEndTile, true);
    }

    public override void Process()
    {
        if (soldierFSM.currentStateName.Equals(ESoldierState.Idle))
        {
            BattleFSM.Instance.GoToState(EBattleState.FinishAction);
        }

    }

    protected override void OnExit()
    {
    }
}
