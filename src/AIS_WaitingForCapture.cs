/*
 * State with empty hooks; the actor does nothing while in it.
 */
using UnityEngine;

public class AIS_WaitingForCapture : ActorInterfaceFiniteState {

    protected override void OnEnter() {}
    protected override void OnProcess() {}
    protected override void OnExit() {}
}
