/*
 * Dormant state that Awake starts every interface in: it disables the ActorInterface, so no state
 * processing runs, and turns off every Collider on this object; exit switches both back on.
 */
using UnityEngine;

public class AIS_Inert : ActorInterfaceFiniteState {

    protected override void OnEnter() {
        // disable interface
        actorInterface.SetEnabled(false);

        // disable collider
        Collider[] colliders = transform.GetComponents<Collider>();
        foreach(Collider c in colliders) {
            c.enabled = false;
        }
    }

    protected override void OnProcess() {}
    
    protected override void OnExit() {
        // re-enable interface
        actorInterface.SetEnabled(true);

        // re-enable collider
        Collider[] colliders = transform.GetComponents<Collider>();
        foreach (Collider c in colliders) {
            c.enabled = true;
        }
    }
}
