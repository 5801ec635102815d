/*
 * Sound identifiers grouped by battle, menu and environment use; Undefined is the zero default.
 */
using UnityEngine;

public enum ESoundType
{
    Undefined = 0,

    // Battle

    Capture,

    LandLight,

    LandMedium,

    LandHeavy,

    Leap,

    SlideLight,

    SlideMedium,

    SlideHeavy,

    SoldierHold,

    SoldierSelect,

    SoldierDeselect,

    // UI

    Menu_Click,

    Menu_LogoTheme,

    // Environment
    Env_GateOpen
}
