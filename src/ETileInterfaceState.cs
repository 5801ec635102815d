/*
 * Interface states of a board tile; Inert is the zero default.
 */
using UnityEngine;

public enum ETileInterfaceState
{
    Inert = 0,

    Alert,

    Highlighted,

    Grabbed,

    ActionTarget,

    HighlightedActionTarget
}
