/*
 * Uniform finishes for pieces, metal or painted; Undefined is zero.
 */
using UnityEngine;

public enum UniformType
{
    Undefined = 0,
    Silver,
    Gold,
    PaintedDark,
    PaintedLight
}
