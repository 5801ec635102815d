/*
 * Kinds of scenario victory condition; Undefined is the zero default.
 */
using UnityEngine;

public enum EVictoryType
{
    Undefined = 0,

    Capture,
    Checkmate,
    CaptureAll,
    Reach,
    Sacrifice,
    Threaten,
    TurnNumber
}
