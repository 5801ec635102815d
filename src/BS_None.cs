/// <summary>
/// Empty state; LoadBattleData enters it to halt a battle that cannot load.
/// </summary>
public class BS_None : BattleFiniteState
{
    public BS_None()
    {
    }

    protected override void OnEnter()
    {
    }

    public override void Process()
    {
    }

    protected override void OnExit()
    {
    }
}
