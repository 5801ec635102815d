/*
 * States of a soldier; Idle is the zero default.
 */
using UnityEngine;

public enum ESoldierState
{
    Idle = 0,
    Moving,
    FadingOut,
    ResetRotation
}
