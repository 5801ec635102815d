using UnityEngine;

/// <summary>
/// Battle state run after every action. The finished action is judged for victory while it is still
/// current, then appended to history and cleared. After that, at most one pawn standing on the
/// opponent's home row is promoted. The next state is chosen in OnEnter and entered on the next
/// Process.
/// </summary>
public class BS_FinishAction : BattleFiniteState
{
    EBattleState nextState;

    public BS_FinishAction()
    {

    }

    protected override void OnEnter()
    {
        activeCommander.victoryCondition.Evaluate(battleData.GetCurrentBattleAction());
        battleData.AddToBattleActionHistory(battleData.GetCurrentBattleAction());
        battleData.ClearCurrentBattleAction();

        nextState = EBattleState.TurnEnd;

        // Check whether pawns may be promoted
        ChessPiece[] pawns = activeCommander.GetChessPieces(EChessPieceType.Pawn);
        for (int i = 0; i < pawns.Length; ++i)
        {
            // The loop stops at the first such pawn. A computer commander promotes it to a queen
            // through ActionPromote, while a human gets the promotion menu and the battle waits
            // for the choice.
            if (pawns[i].y == inactiveCommander.GetHomeRow())
            {
                // If the commander is a computer, automatically promote to a queen
                if (activeCommander.isComputer)
                {
                    BattleAction promotion = new BattleAction(pawns[i]);
                    promotion.SetPromotionType(EBattleActionType.PromoteToQueen);
                    BattleData.Instance.SetCurrentBattleAction(promotion);
                    nextState = EBattleState.ActionPromote;
                }
                else
                {
                    MenuManager.Instance.GoToMenu(EMenuType.PromotePawn, 0f, 0f);
                    // Show the menu options and wait for the human's choice
                    nextState = EBattleState.WaitForHumanBattleAction;
                }
                break;
            }
        }
    }

    public override void Process()
    {
            battleFSM.GoToState(nextState);
    }

    protected override void OnExit()
    {
    }
}
