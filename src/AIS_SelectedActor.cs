using UnityEngine;

public class AIS_SelectedActor : ActorInterfaceFiniteState {

    GameObject selectGlow;

    protected override void OnEnter() {


        // reset the target glow effect if one already exists
        if (selectGlow) {
            GameObject.Destroy(selectGlow);
        }

        selectGlow = GameObject.Instantiate(
            actorInterface.chessPiece.uniformAssets.SelectGlowPrefab,
            transform.position,
            actorInterface.chessPiece.uniformAssets.SelectGlowPrefab.transform.rotation
        );

        // mark that the actor is selected, used to grant battle cursor priority in checks for hitting things
        actorInterface.chessPiece.isSelected = true;
        
        actorInterface.SetHighlighted(true);

        GetComponent<Rigidbody>().isKinematic = true;
    }

    protected override void OnProcess() {
        if (Inputs.PrimaryActionBegin()) {
            // check if cursor is pressing this actor
            if (BattleCursor.Instance.IsGameObjectHighlighted(gameObject)) {
                actorInterface.GoToState(EActorInterfaceState.TouchedActor);
            }
            // check if Cursor is pressing another actor's target
            else {

                // redo targeting, reselecting from this piece
                // if we have selected a new actor using this cursor
                BattleAction battleAction = BattleCursor.Instance.GetHighlightedBattleActionTarget();

                if (battleAction != null && battleAction.primaryChessPiece == actorInterface.chessPiece) {
                    battleAction.Activate();
                }
                else {

                    // deselect old actor
                    SoundManager.Instance.PlaySound(ESoundType.SoldierDeselect, transform.position);
                    actorInterface.chessPiece.SetSelected(false, false);
                    actorInterface.ResetFacingPosition(); // have minion re-orient to neutral rotation
                }
            }
        }
        else {

            Vector3 mousePosition = BattleCursor.Instance.GetWorldPosition();

            // do not update if position is zero, which can happen if the user's mouse is off the screen
            if (mousePosition != Vector3.zero) {

                Vector3 pointA = actorInterface.chessPiece.transform.position;
                Vector3 pointB;

                BattleAction battleAction = BattleCursor.Instance.GetHighlightedBattleActionTarget();
                
                // also set the position of each end of the arc
                if (battleAction == null) {
                    TargetArc.Instance.SetVisible(false);
                }
                else if (battleAction.primaryChessPiece != actorInterface.chessPiece) {
                    TargetArc.Instance.SetVisible(false);
                }
                else {
                    bool isArcRed = false;

                    if(battleAction.type.Equals(EBattleActionType.Capture)) {isArcRed = true;}
                    if(battleAction.type.Equals(EBattleActionType.EnPassant)) {isArcRed = true;}

                    pointB = battleAction.primaryEndTile.GetTopPosition();
                    TargetArc.Instance.SetPoints(pointA, pointB, isArcRed);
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
        
        // hide confirm target
        TargetArc.Instance.SetVisible(false);

        if (selectGlow) {
            Destroy(selectGlow);
        }

        actorInterface.SetHighlighted(false);
    }
}
