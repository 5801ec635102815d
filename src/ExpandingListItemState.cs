/*
 * Animation states of an expanding list item in the main menu.
 */
using UnityEngine;

public enum ExpandingListItemState
{
    Idle = 0,
    Moving,
    Expanding,
    Collapsing
}
