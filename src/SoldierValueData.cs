/*
 * Keeps one float value per chess piece type, in an array indexed by the enum's integer value and
 * filled with defaults on construction.
 */
using System;
using UnityEngine;

public class SoldierValueData
{
    #region Properties

    private float[] soldierValues;

    #endregion Properties

    #region Methods

    public SoldierValueData()
    {
        // Sized by the enum's member count, so each member's integer value must be below that
        // count. Types not set below, such as None, stay 0.
        soldierValues = new float[Enum.GetValues(typeof(EChessPieceType)).Length];
        SetValue(EChessPieceType.Pawn, 1.0f);
        SetValue(EChessPieceType.Knight, 3.0f);
        SetValue(EChessPieceType.Bishop, 3.5f);
        SetValue(EChessPieceType.Rook, 5.0f);
        SetValue(EChessPieceType.Queen, 9.0f);
        SetValue(EChessPieceType.King, 1000000.0f);
    }

    public float GetValue(EChessPieceType soldierType)
    {
        return soldierValues[(int)soldierType];
    }

    public void SetValue(EChessPieceType soldierType, float newValue)
    {
        soldierValues[(int)soldierType] = newValue;
    }

    #endregion Methods
}
