/// <summary>
/// Interaction states for a board actor; Inert, being zero, is the default.
/// </summary>
public enum EActorInterfaceState
{
    Inert = 0,

    AlertActor,
    AlertPassive,
    AlertTarget,

    HighlightedActor,
    HighlightedPassive,
    HighlightedTarget,

    TouchedActor,

    SelectedActor,

    HoldingActor,

    WaitingForCapture
}
