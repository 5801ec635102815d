using UnityEngine;

/// <summary>
/// Idle showcase state: the camera orbits automatically, the UI camera is hidden and all pieces are
/// inert. While the left mouse button is down, the state hands control to the human, turning the
/// camera to the active commander's side if the rotate-board setting is on. OnExit shows the UI
/// again.
/// </summary>
public class BS_AutoOrbit : BattleFiniteState
{
    public BS_AutoOrbit()
    {
    }

    protected override void OnEnter()
    {
        BattleCamera.Instance.GoToState(EBattleCameraState.AutoOrbit);
        UICamera.Instance.SetVisible(false);
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
    }

    public override void Process()
    {
        if (Input.GetMouseButton(0))
        {
            AppSetting setting = AppSettings.GetSetting(EAppSetting.RotateBoardOnPlayerChange);
            if (setting.GetBool())
            {
                BattleCamera.Instance.ShowCommanderView(BattleFSM.Instance.GetActiveCommanderId());
            }
            battleFSM.GoToState(EBattleState.WaitForHumanSelectPiece);
            return;
        }
    }

    protected override void OnExit()
    {
        UICamera.Instance.SetVisible(true);
    }
}
