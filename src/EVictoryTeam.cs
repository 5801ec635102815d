/*
 * Which team a victory condition applies to: any, ally or enemy.
 */
using UnityEngine;

public enum EVictoryTeam
{
    Undefined = 0,
    Any,
    Ally,
    Enemy
}
