/// <summary>
/// Transitions between main menu states, each named as source To destination, including leaving for
/// the game.
/// </summary>
public enum MainMenuTransitionType
{
    None = 0,

    ActivitiesToAdventure,
    ActivitiesToMatch,
    ActivitiesToTreasure,
    ActivitiesToTroops,

    AdventureToActivities,
    AdventureToGame,

    AppStartToActivities,

    MatchToActivities,
    MatchToGame,

    TreasureToActivities,

    TroopsToActivities
}
