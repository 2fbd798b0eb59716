/*
 * Fills the board with up to twelve pieces in alternating colours, starting with black: a black
 * king, a white king, then five more of each colour. It ends by recomputing enemy cells for black.
 * Each cell comes from BoardUtils.getRandomFreeCell, and the loop stops early when that returns
 * -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenChessMate
{
    public static void generate(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece)
    {
        int index;

        int i = 0;
        IntVector2 gridCoord;
        RandomPiece rpieceBlack = new RandomPiece();
        RandomPiece rpieceWhite = new RandomPiece();
        BoardUtils.clearBoard(listPiece);
        EnnemyGenerator.clear(listEnnemy);
        PieceColor curColor = PieceColor.black;

        while (i < 12)
        {
            index = BoardUtils.getRandomFreeCell(listEnnemy, listPiece);
            if (index == -1)
            {
                break;
            }
            gridCoord = BoardUtils.getVectorCoord(index);
            listPiece[index].color = PieceColor.black;
            // The black king's enemy cells are computed right away, so they are in listEnnemy when
            // the white king's cell is drawn at i == 1. The list is then cleared, so every later
            // draw gets an empty enemy list.
            if (i == 0)
            {
                listPiece[index].type = PieceType.king;
                listPiece[index].color = curColor;
                EnnemyGenerator.recompute(listEnnemy, listPiece, curColor);		//curColor is already the one to take

            }
            else if (i == 1)
            {
                listPiece[index].type = PieceType.king;
                listPiece[index].color = curColor;
                EnnemyGenerator.clear(listEnnemy);

            }
            else
            {
                bool okToBeInBorders = false;
                PieceType pieceType = PieceType.empty;
                // Row 0 or row 7 sets the flag that tells the generator pawns are not allowed on
                // that cell.
                if (gridCoord.y == 0 || gridCoord.y == 7)
                {
                    okToBeInBorders = true;	//first or last line, pawn are disallowed
                }
                if (curColor == PieceColor.black)
                {
                    pieceType = rpieceBlack.getRandomRealisticPiece(okToBeInBorders);
                }
                else
                {
                    pieceType = rpieceWhite.getRandomRealisticPiece(okToBeInBorders);
                }

                // When the per-colour generator yields empty, any type other than king or pawn is
                // used instead.
                if (pieceType == PieceType.empty)
                {
                    pieceType = RandomPiece.getRandomPieceTypeNoKingNoPawn();
                }



                listPiece[index].type = pieceType;
                listPiece[index].color = curColor;
            }
            i++;
            if (curColor == PieceColor.black)
            {
                curColor = PieceColor.white;
            }
            else
            {
                curColor = PieceColor.black;
            }

        }



        EnnemyGenerator.recompute(listEnnemy, listPiece, PieceColor.black);		//black white is already the one to take
    }
}
