using UnityEngine;

public class AIS_HighlightedTarget : ActorInterfaceFiniteState {

    GameObject _glowObject;


    public void OnCursorAway() {
        // restore the HostInterface back to active

        BattleAction battleAction = actorInterface.chessPiece.GetBattleActionTargetingThisPiece();
        if (battleAction != null) {
            // only need to enable the caputer host
            // since the cursor is away and would not be hi-jacking the movehost
            battleAction.SetHostsEnabled(true);
        }
    }


    protected override void OnEnter() {

        // reset the target glow effect if one already exists
        if(_glowObject) {
            GameObject.Destroy(_glowObject);
        }


        _glowObject = GameObject.Instantiate(
            actorInterface.chessPiece.uniformAssets.CaptureGlowPrefab,
            transform.position,
            actorInterface.chessPiece.uniformAssets.CaptureGlowPrefab.transform.rotation
        );

        actorInterface.chessPiece.GetTile().SetIcon(ETileIcon.None);

        actorInterface.SetHighlighted(true);

    }


    protected override void OnProcess() {}

    protected override void OnExit() {
        // destroy glow object
        if(_glowObject) {
            GameObject.Destroy(_glowObject);
        }

        actorInterface.SetHighlighted(false);
    }
}
