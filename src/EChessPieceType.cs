/*
 * The six chess piece kinds, with None as the zero default.
 */
using UnityEngine;

public enum EChessPieceType
{
    None = 0,
    Bishop,
    King,
    Knight,
    Pawn,
    Queen,
    Rook
}
