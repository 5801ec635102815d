/*
 * Battle camera modes, manual and automatic; Idle is the default.
 */
using UnityEngine;

public enum EBattleCameraState
{
    Idle = 0,
    Locked,
    Rotate,
    Pan,
    AutoAdjust,
    AutoOrbit,
    Battle,
    TransitionToBattle
}
