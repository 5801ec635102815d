/*
 * Kinds of visual effect; Undefined is the zero default.
 */
using UnityEngine;

public enum EEffectType
{
    Undefined = 0,
    GroundHit,
    SoftLanding
}
