using UnityEngine;

public class AIS_HoldingActor : ActorInterfaceFiniteState {

    GameObject selectGlowObject;

    protected override void OnEnter() {


        // reset the target glow effect if one already exists
        if (selectGlowObject) {
            GameObject.Destroy(selectGlowObject);
        }
        selectGlowObject = GameObject.Instantiate(
            actorInterface.chessPiece.uniformAssets.SelectGlowPrefab,
            transform.position,
            actorInterface.chessPiece.uniformAssets.SelectGlowPrefab.transform.rotation
        );

        // lock camera
        BattleCamera.Instance.SetCameraLocked(true);

        actorInterface.SetHighlighted(true);
    }

    protected override void OnProcess() {

        // check for deselecting chess piece
        BattleAction targetedBattleAction = BattleCursor.Instance.GetHighlightedBattleActionTarget();


        if (Inputs.PrimaryActionEnd()) {
            // detect if this is a complete action
            if (targetedBattleAction != null && targetedBattleAction.primaryChessPiece == actorInterface.chessPiece) {
                targetedBattleAction.Activate();
            }
            else {
                // deselect piece
                actorInterface.chessPiece.SetSelected(false, false);
                actorInterface.ResetFacingPosition(); // have minion re-orient to neutral rotation
            }
        }
        else {
            // update target arc
            Vector3 mousePosition = BattleCursor.Instance.GetWorldPosition();
            if (mousePosition != Vector3.zero) {

                Vector3 pointA = actorInterface.chessPiece.transform.position;

                // also set the position of each end of the arc
                if (targetedBattleAction == null) {
                    TargetArc.Instance.SetPoints(pointA, mousePosition, false);
                }
                else if (targetedBattleAction.primaryChessPiece != actorInterface.chessPiece) {
                    TargetArc.Instance.SetPoints(pointA, mousePosition, false);
                }
                else if (targetedBattleAction.type.Equals(EBattleActionType.Capture)) {
                    TargetArc.Instance.SetPoints(pointA, mousePosition, true);
                }
                else {
                    TargetArc.Instance.SetPoints(pointA, mousePosition, false);
                }

                // smoothly turn character to face mouse position
                actorInterface.FacePosition(mousePosition, 720);
                
            }
            else {
                TargetArc.Instance.SetVisible(false);
            }
            

        }
    }


    protected override void OnExit() {
        // unlock camera
        BattleCamera.Instance.SetCameraLocked(false);
        
        // hide confirm target
        TargetArc.Instance.SetVisible(false);

        Destroy(selectGlowObject);

        actorInterface.SetHighlighted(false);
    }


}
