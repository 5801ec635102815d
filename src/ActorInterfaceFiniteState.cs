/*
 * Base for each interface state component: ActorInterface calls Enter once, Process on each
 * enabled frame, and Exit once before replacing it, after which the component destroys itself.
 */
using UnityEngine;

public abstract class ActorInterfaceFiniteState : MonoBehaviour {
    protected ActorInterface actorInterface;

    public void Enter(ActorInterface actorInterface) {
        // Stored before OnEnter so that the hook can already use actorInterface.
        this.actorInterface = actorInterface;
        OnEnter();
    }

    public void Process() {
        OnProcess();
    }

    public void Exit() {
        OnExit();
        GameObject.Destroy(this);
    }

    protected virtual void OnEnter() { }
    protected virtual void OnProcess() { }
    protected virtual void OnExit() { }
}
