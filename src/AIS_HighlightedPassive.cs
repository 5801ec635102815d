/*
 * Hover state for a passive piece: it grows to 1.1 scale and its interface is disabled, until exit
 * restores unit scale and re-enables it.
 */
using UnityEngine;

public class AIS_HighlightedPassive : ActorInterfaceFiniteState {

    public void OnCursorAway() {
        actorInterface.GoToState(EActorInterfaceState.AlertPassive);
    }

    protected override void OnEnter() {
        transform.localScale = Vector3.one * 1.1f;
        actorInterface.SetEnabled(false);
    }

    protected override void OnProcess() {}

    protected override void OnExit() {
        transform.localScale = Vector3.one;
        actorInterface.SetEnabled(true);
    }
}
