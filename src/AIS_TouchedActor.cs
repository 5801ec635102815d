using UnityEngine;

public class AIS_TouchedActor : ActorInterfaceFiniteState {

    public void OnCursorAway() {
        actorInterface.chessPiece.SetSelected(true, true);
        actorInterface.SetHighlighted(true);
    }

    protected override void OnEnter() {
    }

    protected override void OnProcess() {
        // check for primary action end
        // have to check with ended because if started we get a furhter perpetuated activation thanks to the instantiated prefabs
        if (Inputs.PrimaryActionEnd()) {
            actorInterface.chessPiece.OnClick();
        }
    }

    protected override void OnExit() {
        actorInterface.SetHighlighted(false);
    }
}
