/*
 * Builds a board with one white piece of a main type and a trail of black pieces. generate_aux
 * starts on a random free cell and steps the main piece to one of its own moves again and again.
 * On some steps it drops a black piece on the new cell, preferring cells where that piece hits
 * other black pieces. After each drop it recomputes enemy cells, and at the end it puts the white
 * piece on the last cell reached. generate retries generate_aux until enough black pieces exist.
 * Difficulty sets the main type, the piece count and how many plain steps separate drops.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenEat
{
    /// <summary>
    /// One attempt. It returns the cell where the white main piece ends up. The black pieces it may
    /// drop come from the types that getAllowedPieces gives for the main type.
    /// </summary>
    private static IntVector2 generate_aux(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, Difficulty difficulty, int curBoard)
    {
        int index;
        int cmp = 0;			// to avoid infinite loops
        int nbCell = 0;
        int rand = 0;
        RandomPiece rpieceBlack = new RandomPiece();
        BoardUtils.clearBoard(listPiece);
        EnnemyGenerator.clear(listEnnemy);
        PieceType pieceType = getMainPieceType(difficulty, curBoard);
        List<PieceType> possibles = getAllowedPieces(pieceType);
        rpieceBlack.initCustom(possibles);


        index = BoardUtils.getRandomFreeCell(listEnnemy, listPiece);
        IntVector2 curPos = BoardUtils.getVectorCoord(index);

        List<IntVector2> toMove = new List<IntVector2>();
        List<IntVector2> canMove = new List<IntVector2>();
        List<IntVector2> canMove2 = new List<IntVector2>();
        List<IntVector2> canMove3 = new List<IntVector2>();
        int nbPieceAdded = 0;
        PieceType pieceToAdd;
        int nbMaxPiecesToAdd = getNbPieceToAdd(difficulty);
        int nbNoChaingtoDo = getNbNoChain(difficulty);
        int nbNoChain = 0;
        Debug.Log("-------------------");
        while (nbPieceAdded < nbMaxPiecesToAdd && cmp < 1000)
        {
            cmp++;
            // A drop happens only after at least nbNoChaingtoDo plain steps, and then only on a
            // coin flip (Random.Range(0, 2) gives 0 or 1). For medium the value is 1: after a drop
            // the next step is always plain, and each later step drops with one chance in two.
            rand = Random.Range(0, 2);
            if (nbNoChain >= nbNoChaingtoDo && rand == 0)
            {
                pieceToAdd = rpieceBlack.getRandomFromAvalableAndAllowed(false, possibles);
                if (pieceToAdd == PieceType.empty)
                {
                    pieceToAdd = RandomPiece.getRandomPieceTypeNoKingNoPawn();
                }
                nbNoChain = 0;
            }
            else
            {
                pieceToAdd = PieceType.empty;
                nbNoChain++;
            }



            // Candidates are the main piece's moves from curPos, so consecutive cells on the trail
            // are one move of the main type apart.
            toMove = EnnemyGet.getMoves(curPos, pieceType, listPiece, PieceColor.black);	//toon move empty place near this piece
            nbCell = toMove.ToArray().GetLength(0);
            canMove.Clear();
            canMove2.Clear();
            canMove3.Clear();
            for (int a = 0; a < nbCell; a++)
            {
                int arrIndex = BoardUtils.getArrayCoord(toMove[a]);
                // A candidate must be empty and must not be marked enabled in listEnnemy, which
                // holds the enemy cells recomputed for the black pieces placed so far.
                if (BoardUtils.isPieceEmpty(toMove[a], listPiece) && !listEnnemy[arrIndex].enabled)
                {
                    // no pawn in first and last line
                    if (pieceToAdd == PieceType.pawn && (toMove[a].y == 0 || toMove[a].y == 7))
                    {
                        continue;
                    }
                    //- the new piece must have at least 1 move
                    if (getNbMove(toMove[a], pieceType, PieceColor.white, listEnnemy, listPiece) <= 0)
                    {
                        continue;
                    }

                    // canMove gets every cell that passes the filters. canMove2 keeps the cells
                    // where pieceToAdd would hit another black piece, and canMove3 below narrows
                    // these to black pieces not already on an enemy cell.
                    canMove.Add(toMove[a]);
                    if (isPieceProtectFriends(toMove[a], pieceToAdd, PieceColor.black, listPiece))
                    {
                        canMove2.Add(toMove[a]);
                    }
                }
            }
            //count cell
            nbCell = canMove2.ToArray().GetLength(0);
            for (int a = 0; a < nbCell; a++)
            {
                if (isPieceProtectUnprotectedFriends(canMove2[a], pieceToAdd, PieceColor.black, listPiece, listEnnemy))
                {
                    canMove3.Add(canMove2[a]);
                }
            }

            IntVector2 newPos;
            // The preference only applies to a real drop that is not a pawn; a plain step or a
            // pawn takes any cell from canMove. Example: canMove holds 4 cells, 2 of them hit a
            // black piece, and 1 of those hits an unguarded one, so that 1 cell is taken.
            if (pieceToAdd != PieceType.empty && pieceToAdd != PieceType.pawn && canMove2.ToArray().GetLength(0) > 0)
            {
                if (canMove3.ToArray().GetLength(0) > 0)
                {
                    newPos = getRandomPosFromList(canMove3);
                }
                else
                {
                    newPos = getRandomPosFromList(canMove2);
                }
            }
            else
            {
                newPos = getRandomPosFromList(canMove);					//a cell with moveto free
            }

            // If no candidate exists, the attempt ends early with fewer pieces than
            // nbMaxPiecesToAdd, and generate then checks the count and may retry.
            if (newPos == null)
            {
                break;
            }
            curPos = newPos;
            if (pieceToAdd != PieceType.empty)
            {
                Debug.Log("newPos " + newPos.x + " , " + newPos.y);
            }

            if (pieceToAdd != PieceType.empty)
            {

                index = BoardUtils.getArrayCoord(curPos);
                listPiece[index].type = pieceToAdd;
                listPiece[index].color = PieceColor.black;
                nbPieceAdded++;
                // Enemy cells are recomputed after each drop so the listEnnemy checks in later
                // steps include the new piece.
                EnnemyGenerator.recompute(listEnnemy, listPiece, PieceColor.black);
            }
        }
        // The white main piece goes on the last cell reached, and enemy cells are then recomputed
        // once more for black.
        index = BoardUtils.getArrayCoord(curPos);
        listPiece[index].type = pieceType;
        listPiece[index].color = PieceColor.white;
        EnnemyGenerator.recompute(listEnnemy, listPiece, PieceColor.black);
        return curPos;
    }


    /// <summary>
    /// Retries up to 200 attempts until the black piece count reaches the minimum. If no attempt
    /// reaches it, the last attempt's board and position are kept. Example: medium targets 8, so it
    /// needs at least (int)(8 * 0.8) = 6 black pieces.
    /// </summary>
    public static IntVector2 generate(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, Difficulty difficulty, int curBoard)
    {
        IntVector2 whitePiecePos = new IntVector2();
        int nbPieces = 0;
        int cmp = 0;

        int nbPiecMin = getNbPieceToAddMin(difficulty);
        while (nbPieces < nbPiecMin && cmp < 200)
        {
            whitePiecePos = generate_aux(listEnnemy, listPiece, difficulty, curBoard);
            nbPieces = BoardUtils.getNbPiece(listPiece, PieceColor.black);
            if (nbPieces < nbPiecMin)
            {
                Debug.Log("regenerate !" + nbPieces);
            }
            cmp++;
        }

        return whitePiecePos;
    }


    /// <summary>
    /// The droppable types are the other three of knight, rook, bishop and queen, except that a
    /// bishop or rook main piece also leaves out the queen. Any other main type gives an empty
    /// list.
    /// </summary>
    private static List<PieceType> getAllowedPieces(PieceType pt)
    {
        List<PieceType> possibles = new List<PieceType>();
        if (pt == PieceType.knight)
        {
            possibles.Add(PieceType.rook);
            possibles.Add(PieceType.bishop);
            possibles.Add(PieceType.queen);
        }
        else if (pt == PieceType.queen)
        {
            possibles.Add(PieceType.knight);
            possibles.Add(PieceType.rook);
            possibles.Add(PieceType.bishop);
        }
        else if (pt == PieceType.bishop)
        {
            possibles.Add(PieceType.knight);
            possibles.Add(PieceType.rook);
        }
        else if (pt == PieceType.rook)
        {
            possibles.Add(PieceType.knight);
            possibles.Add(PieceType.bishop);
        }
        return possibles;
    }


    /// <summary>
    /// Returns null rather than a default vector for an empty list, and the caller tests for null
    /// to stop.
    /// </summary>
    private static IntVector2 getRandomPosFromList(List<IntVector2> list)
    {
        int nbList = list.ToArray().GetLength(0);
        if (nbList <= 0)
        {
            return null;
        }
        int random = Random.Range(0, nbList);
        return list[random];

    }


    /// <summary>
    /// True when some cell returned by EnnemyGet.getEnnemy for this piece at gridPos holds a piece
    /// of the same colour.
    /// </summary>
    private static bool isPieceProtectFriends(IntVector2 gridPos, PieceType type, PieceColor color, List<PieceInfos> listPiece)
    {

        List<IntVector2> toMove = EnnemyGet.getEnnemy(gridPos, type, listPiece, color);	//toon move empty place near this piece
        int nbCell = toMove.ToArray().GetLength(0);

        for (int a = 0; a < nbCell; a++)
        {
            PieceInfos elem = listPiece[BoardUtils.getArrayCoord(toMove[a])];
            if (elem.type != PieceType.empty && elem.color == color)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// Same test as above, but the friendly piece must also not sit on a cell that
    /// EnnemyGenerator.isEnnemy reports.
    /// </summary>
    private static bool isPieceProtectUnprotectedFriends(IntVector2 gridPos, PieceType type, PieceColor color, List<PieceInfos> listPiece, List<EnnemyInfos> listEnnemy)
    {

        List<IntVector2> toMove = EnnemyGet.getEnnemy(gridPos, type, listPiece, color);	//toon move empty place near this piece
        int nbCell = toMove.ToArray().GetLength(0);

        for (int a = 0; a < nbCell; a++)
        {
            PieceInfos elem = listPiece[BoardUtils.getArrayCoord(toMove[a])];
            if (elem.type != PieceType.empty && elem.color == color && !EnnemyGenerator.isEnnemy(toMove[a], listEnnemy))
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// Counts the cells from EnnemyGet.getEats for this piece at gridPos that are empty and not
    /// enemy cells.
    /// </summary>
    private static int getNbMove(IntVector2 gridPos, PieceType type, PieceColor color, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece)
    {

        List<IntVector2> toMove = new List<IntVector2>();
        List<IntVector2> toMove2 = EnnemyGet.getEats(gridPos, type, listPiece, color);	//toon move empty place near this piece
        int nbCell = toMove2.ToArray().GetLength(0);
        for (int a = 0; a < nbCell; a++)
        {
            int index = BoardUtils.getArrayCoord(toMove2[a]);
            if (!listEnnemy[index].enabled && listPiece[index].type == PieceType.empty)
            {
                toMove.Add(toMove2[a]);
            }
        }
        return toMove.ToArray().GetLength(0);
    }

    /// <summary>
    /// Advanced uses a knight on boards 4, 7, 10 and so on. On other boards it uses a queen when
    /// Random.Range(0, 10) gives 0 to 8, and otherwise a random rook, bishop or queen. Medium uses
    /// a knight on boards 5, 9, 13 and so on. Easy and the other medium boards draw a rook, bishop
    /// or queen, and any other difficulty keeps the knight.
    /// </summary>
    private static PieceType getMainPieceType(Difficulty difficulty, int curBoard)
    {
        PieceType pieceType = PieceType.knight;
        if (difficulty == Difficulty.advanced)
        {
            if (curBoard > 1 && (curBoard - 1) % 3 == 0)
            {
                pieceType = PieceType.knight;
            }
            else
            {
                int rand = Random.Range(0, 10);
                if (rand <= 8)
                {
                    pieceType = PieceType.queen;
                }
                else
                {
                    pieceType = RandomPiece.getRandomPieceTypeRookBishopQueen();
                }
            }
        }
        else if (difficulty == Difficulty.medium)
        {
            if (curBoard > 1 && (curBoard - 1) % 4 == 0)
            {
                pieceType = PieceType.knight;
            }
            else
            {
                pieceType = RandomPiece.getRandomPieceTypeRookBishopQueen();
            }
        }
        else if (difficulty == Difficulty.easy)
        {
            pieceType = RandomPiece.getRandomPieceTypeRookBishopQueen();
        }
        return pieceType;
    }

    /// <summary>
    /// Target count of black pieces: 12 for advanced, 8 for medium and 5 otherwise.
    /// </summary>
    private static int getNbPieceToAdd(Difficulty difficulty)
    {
        if (difficulty == Difficulty.advanced)
        {
            return 12;
        }
        else if (difficulty == Difficulty.medium)
        {
            return 8;
        }
        return 5;
    }

    /// <summary>
    /// 80% of the target, truncated: 12 gives 9, 8 gives 6 and 5 gives 4.
    /// </summary>
    private static int getNbPieceToAddMin(Difficulty difficulty)
    {
        float toRet = getNbPieceToAdd(difficulty);
        toRet *= 0.8f;
        return (int)toRet;
    }

    /// <summary>
    /// Plain steps required between drops: 3 for advanced, 1 for medium and 0 otherwise, where
    /// every step may drop on the coin flip.
    /// </summary>
    private static int getNbNoChain(Difficulty difficulty)
    {
        if (difficulty == Difficulty.advanced)
        {
            return 3;
        }
        else if (difficulty == Difficulty.medium)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Scans cells in array order and returns the first white piece's coordinates, or a new
    /// IntVector2 when no piece is white.
    /// </summary>
    public static IntVector2 getWhitePiecePos(List<PieceInfos> listPiece)
    {
        int nbPieces = BoardUtils.nbCells * BoardUtils.nbCells;
        for (int i = 0; i < nbPieces; i++)
        {
            if (listPiece[i].type != PieceType.empty && listPiece[i].color == PieceColor.white)
            {
                return BoardUtils.getVectorCoord(i);
            }
        }
        return new IntVector2();
    }
}
