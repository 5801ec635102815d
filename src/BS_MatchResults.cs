using UnityEngine;

/// <summary>
/// Battle state that freezes the pieces, hides the HUD and shows the result menu for the victorious
/// commander id: 0 for victory, 1 for defeat, -1 for stalemate. Any other id only logs an error.
/// </summary>
public class BS_MatchResults : BattleFiniteState
{
    public BS_MatchResults()
    {

    }

    protected override void OnEnter()
    {
        activeCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);
        inactiveCommander.SetInterfaceStateForAllPieces(EActorInterfaceState.Inert);

        BattleHud.Instance.gameObject.SetActive(false);

        // Player one
        if (battleData.GetVictoriousCommanderId() == 0)
        {
            MenuManager.Instance.GoToMenu(EMenuType.CampaignVictory, 0f, 0f);
            // The menu must be opened first so currentMenuObject is the victory menu. Coins are 3
            // minus the battle score, so a score of 1 shows 2 coins.
            int coinCount = 3 - battleData.GetBattleScore();
            MenuManager.Instance.currentMenuObject.GetComponent<CampaignVictoryMenu>().ShowCoinCount(coinCount);
        }
        else if (battleData.GetVictoriousCommanderId() == 1)
        {
            MenuManager.Instance.GoToMenu(EMenuType.CampaignDefeat, 0f, 0f);
        }
        else if (battleData.GetVictoriousCommanderId() == -1)
        {
            MenuManager.Instance.GoToMenu(EMenuType.CampaignStalemate, 0f, 0f);
        }
        else
        {
            Debug.LogError("Victorious Commander ID is " + battleData.GetVictoriousCommanderId()
                + " and not recognized");
        }
    }

    public override void Process()
    {
    }

    protected override void OnExit()
    {
    }
}
