/*
 * How a victory condition picks its soldier: any, by type or by name.
 */
using UnityEngine;

public enum EVictorySoldier
{
    Undefined = 0,
    Any,
    Type,
    Name
}
