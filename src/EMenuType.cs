/// <summary>
/// Identifies each menu the menu manager can go to, grouped by launch, testing, adventure, battle
/// and demo use; the title screen asks for Main.
/// </summary>
public enum EMenuType
{
    None = 0,

    // Game Launching
    PreLaunch,
    GameLaunch,

    // Testing
    StartCustomScenario,

    // Adventure sub menus
    Main,
    CreateProfile,
    ScenarioList,
    Campaign,
    BeginStandard,
    StandardChess,
    Victory,
    Stalemate,
    CampaignVictory,
    CampaignDefeat,
    CampaignStalemate,

    // Battle
    BoardSetup,
    PromotePawn,
    BattleSettings,
    BattleHud,
    BattleControls,

    // Demo
    DemoScenarios,
    Battle,
}
