/*
 * Enumerates empty, the six chess piece kinds and a joker.
 */
using UnityEngine;

public enum PieceType { empty, pawn, rook, knight, bishop, queen, king, joker}
