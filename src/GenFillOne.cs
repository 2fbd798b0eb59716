/*
 * Fills the board with black pieces, a king first and then realistic random types, marking each
 * piece's enemy cells as it goes until no remaining cell is left. It then removes some of the most
 * recent non-king pieces and recomputes all enemy cells from the pieces left.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenFillOne
{

    public static void generate(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, int nbtoremove, int nbmustleft)
    {

        BoardUtils.clearBoard(listPiece);
        EnnemyGenerator.clear(listEnnemy);
        int index;
        IntVector2 gridCoord;


        int i = 0;
        PieceType pieceType = PieceType.empty;
        List<int> listadd = new List<int>();
        listadd.Clear();
        RandomPiece rpiecBlack = new RandomPiece();

        // Hitting the cap of 65 placements or getting -1 from getRandomFreeCell both end the loop
        // without any removal.
        while (i < 65)
        {
            index = BoardUtils.getRandomFreeCell(listEnnemy, listPiece);
            if (index == -1)
            {
                break;
            }
            gridCoord = BoardUtils.getVectorCoord(index);
            listPiece[index].color = PieceColor.black;
            if (i == 0)
            {
                pieceType = PieceType.king;
            }
            else
            {
                bool okToBeInBorders = false;
                if (gridCoord.y == 0 || gridCoord.y == 7)
                {
                    okToBeInBorders = true;	//first or last line, pawn are disallowed
                }

                pieceType = rpiecBlack.getRandomRealisticPiece(okToBeInBorders);
                if (pieceType == PieceType.empty)
                {
                    pieceType = RandomPiece.getRandomPieceTypeNoKingNoPawn();
                }
                // Only non-king indices are recorded, in placement order, so the king can never be
                // removed.
                listadd.Add(index);
            }


            listPiece[index].type = pieceType;
            i++;

            EnnemyGenerator.setEnnemy(gridCoord, pieceType, listEnnemy, listPiece, PieceColor.black);

            int x = BoardUtils.getRemainCells(listEnnemy, listPiece);
            if (x <= 0)
            {
                int max = listadd.ToArray().GetLength(0);
                Debug.Log("--- max : " + max);
                Debug.Log("count : " + i);
                // Removal walks listadd from its end and stops after nbtoremove pieces or when
                // only nbmustleft would remain. Example: with 10 recorded, nbtoremove 4 and
                // nbmustleft 8, entries 9 and 8 are emptied, then 10 - 2 = 8 stops it.
                for (int j = 0; j < nbtoremove; j++)
                {
                    if (j >= max) // a precaution, avoid infinite loops
                    {
                        break;
                    }
                    if ((max - j) <= nbmustleft)
                    {
                        Debug.Log("max-i <= nbmustlef   i : " + j);
                        break;
                    }
                    int elem = listadd[max - j - 1];
                    listPiece[elem].type = PieceType.empty;
                }

                break;
            }
        }


        EnnemyGenerator.recompute(listEnnemy, listPiece, PieceColor.black);
    }
}
