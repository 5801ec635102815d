using UnityEngine;

/// <summary>
/// First battle state: it checks App exists and falls back to the Dev/StandardChess scenario when
/// none is set. It then loads the scenario into battleData and both commanders, resets the victor
/// to -1 (no winner) and goes to CreateBoard. A missing App or scenario asset sends the battle to
/// the idle None state.
/// </summary>
public class BS_LoadBattleData : BattleFiniteState
{
    public BS_LoadBattleData()
    {
    }

    protected override void OnEnter()
    {
        if (App.Instance == null)
        {
            Debug.LogError("App Instance does not exist");
            battleFSM.GoToState(EBattleState.None);
            return;
        }

        if (App.Instance.HasValidScenarioData() == false)
        {
            Debug.LogWarning("No scenario data specified. Using 'StandardChess'");
            App.Instance.SetScenarioDataFileName("Dev/StandardChess");
        }

        TextAsset scenarioTextAsset = App.Instance.GetScenarioTextAsset();
        if (scenarioTextAsset == null)
        {
            battleFSM.GoToState(EBattleState.None);
            return;
        }

        battleData.LoadDataFromTextAsset(scenarioTextAsset, activeCommander, inactiveCommander);
        battleData.SetVictoriousCommanderId(-1);
        battleFSM.GoToState(EBattleState.CreateBoard);
    }

    public override void Process()
    {
    }

    protected override void OnExit()
    {
    }
}
