/*
 * Over-board view whose enter, per-frame and exit hooks are all empty.
 */
using UnityEngine;

public class OverBoardView : View
{
    protected override void OnEnterView() {
    }

    protected override void OnProcessView() {
    }

    protected override void OnExitView() {
    }
}
