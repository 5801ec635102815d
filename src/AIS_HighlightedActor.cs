/*
 * Hover state for an actor piece: the outline is on while here, a primary press goes to
 * TouchedActor, and the cursor leaving returns to AlertActor.
 */
using UnityEngine;

public class AIS_HighlightedActor : ActorInterfaceFiniteState {
    
    public void OnCursorAway() {
        actorInterface.GoToState(EActorInterfaceState.AlertActor);
    }

    protected override void OnEnter() {
        actorInterface.SetHighlighted(true);
    }

    protected override void OnProcess() {
        if (Inputs.PrimaryActionBegin()) {
            actorInterface.GoToState(EActorInterfaceState.TouchedActor);
        }
    }

    protected override void OnExit() {
        actorInterface.SetHighlighted(false);
    }
}
