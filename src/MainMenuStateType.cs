/*
 * Main menu states, including one for transitions between them.
 */
using UnityEngine;

public enum MainMenuStateType
{
    None = 0,
    Activities,
    Adventure,
    AppStart,
    Match,
    Treasure,
    Troops,
    Transition
}
