using UnityEngine;

/// <summary>
/// Battle state that marks each action of the selected piece as an active option, so a piece must
/// already be selected on entry. Process goes to WaitForHumanBattleAction on the next update.
/// </summary>
public class BS_ShowHumanBattleActions : BattleFiniteState
{
    public BS_ShowHumanBattleActions()
    {

    }

    protected override void OnEnter()
    {
        foreach (BattleAction ba in activeCommander.selectedChessPiece.actionList)
        {
            ba.SetIsActiveOption(true);
        }
    }

    public override void Process()
    {
        battleFSM.GoToState(EBattleState.WaitForHumanBattleAction);
    }

    protected override void OnExit()
    {
    }
}
