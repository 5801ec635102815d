/*
 * Icons a tile can show for moves, captures, castling and en passant.
 */
using UnityEngine;

public enum ETileIcon
{
    None = 0,
    CanMoveHere,
    WillMoveHere,
    CanCaptureHere,
    WillCaptureHere,
    CastleOption,
    CastleTarget,
    EnPassantOption,
    EnPassantTarget
}
