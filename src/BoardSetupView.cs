/*
 * Board setup view whose enter, per-frame and exit hooks are all empty.
 */
using UnityEngine;

public class BoardSetupView : View
{
    protected override void OnEnterView() {
    }

    protected override void OnProcessView() {
    }

    protected override void OnExitView() {
    }
}
