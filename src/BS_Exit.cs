using UnityEngine;

/// <summary>
/// Battle state that ends a battle. It closes the board and destroys the cursor and both
/// commanders, then turns world-camera cursor events back on. Last, it calls App.EndBattle, which
/// destroys the battle object and opens the follow-up menu.
/// </summary>
public class BS_Exit : BattleFiniteState
{
    public BS_Exit()
    {
    }

    protected override void OnEnter()
    {
        Board.Instance.CloseBoard(true);

        Destroy(BattleCursor.Instance.gameObject);
        Destroy(activeCommander.gameObject);
        Destroy(inactiveCommander.gameObject);

        WorldCamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
        App.Instance.EndBattle();
    }

    public override void Process()
    {
    }

    protected override void OnExit()
    {
    }
}
