/// <summary>
/// Choices offered by the battle menu; None has value zero.
/// </summary>
public enum EBattleMenuOption
{
    None,

    // One option for multiple scenarios 
    Toggle,

    Battle_Info,

    Leave_Battle,

    Exit_Game,

    Start,

    Continue,
}
