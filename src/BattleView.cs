/*
 * Battle view with empty enter and per-frame hooks; it registers itself as the static instance and
 * destroys its own object on exit.
 */
using UnityEngine;

public class BattleView : View
{
    public static BattleView Instance;

    protected override void OnEnterView() {
    }

    protected override void OnProcessView() {
    }

    protected override void OnExitView() {
        Destroy(gameObject);
    }

    private void Awake() {
        Instance = this;
    }
}
