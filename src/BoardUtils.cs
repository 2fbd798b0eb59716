/*
 * Static helpers for a square board stored as flat lists indexed row-major, with nbCells cells per
 * side. Coordinate conversion, bounds checks, counts of empty or unattacked cells, random picks
 * among those cells and board copies all use the index rule from getArrayCoord. Every loop walks
 * exactly nbCells*nbCells entries, so each list passed in must hold at least that many. A piece
 * list and an enemy list passed together must index the same cells.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BoardUtils
{
	/// <summary>
	/// Side length of the board; changing it changes every index and loop count below and in the
	/// generator and getter classes.
	/// </summary>
	public static int nbCells = 8;
	
	/// <summary>
	/// Row-major index: (3, 2) gives 3 + 2*8 = 19, and getVectorCoord(19) gives back (3, 2).
	/// </summary>
	public static int getArrayCoord(IntVector2 gridPos)
	{
		return gridPos.x + gridPos.y*nbCells;
	}
	
	public static int getArrayCoord2(int x, int y)
	{
		return x + y*nbCells;
	}
	
	public static PieceInfos getPieceInfos(IntVector2 gridPos, List<PieceInfos> l)
	{
		return l[getArrayCoord(gridPos)];
	}
	
	public static bool isPieceEmpty(IntVector2 gridPos, List<PieceInfos> l)
	{
		return l[getArrayCoord(gridPos)].type == PieceType.empty;
	}
	
	/// <summary>
	/// Call this before getPieceInfos or isPieceEmpty on a computed position, since those index the
	/// list without checking.
	/// </summary>
	public static bool isCellOnBound(IntVector2 gridPos)
	{
		return gridPos.x >= 0 && gridPos.y >= 0 && gridPos.x < nbCells && gridPos.y < nbCells;
	}
	
	public static void clearBoard(List<PieceInfos> listPiece)
	{
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			listPiece[i].type = PieceType.empty;
		}
	}
	
	/// <summary>
	/// Counts cells that are both unattacked and empty, which are the cells getRandomFreeCell
	/// chooses among.
	/// </summary>
	public static int getRemainCells(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece)
	{
		int res = 0;
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(!listEnnemy[i].enabled && listPiece[i].type == PieceType.empty)
			{
				++res;
			}
		}
		return res;
	}
	
	/// <summary>
	/// PieceColor.all counts every occupied cell whatever its color.
	/// </summary>
	public static int getNbPiece(List<PieceInfos> listPiece, PieceColor color)
	{
		int res = 0;
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(listPiece[i].type != PieceType.empty)
			{
				if(color == PieceColor.all || listPiece[i].color == color)
					++res;
			}
		}
		return res;
	}
	
	public static int getNbNoPieceCell(List<PieceInfos> listPiece)
	{
		int res = 0;
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(listPiece[i].type == PieceType.empty)
			{
				++res;
			}
		}
		return res;
	}
	
	/// <summary>
	/// Draws r and returns the free cell that has exactly r free cells before it. With free cells
	/// 3, 5 and 9 and r = 1, cell 3 is passed while i &lt; 1, i becomes 1, and the loop stops at 5.
	/// With no free cell the loop runs past the end and -1 is returned.
	/// </summary>
	public static int getRandomFreeCell(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece)
	{
		int nbCell = nbCells*nbCells;
		int nbFreeCell = BoardUtils.getRemainCells(listEnnemy, listPiece);
		int r = UnityEngine.Random.Range(0, nbFreeCell);
		int i=0;
		int j=0;
		for(;i<nbCell && j<nbCell && (i<r || listEnnemy[j].enabled || listPiece[j].type != PieceType.empty);++j)
		{
			if(!listEnnemy[j].enabled && listPiece[j].type == PieceType.empty)
			{
				 ++i;
			}
		}
		if(j >= nbCell)
		{
			return -1;
		}
		return j;
	}
	
	public static int getRandomNoPieceCell(List<PieceInfos> listPiece)
	{
		int nbCell = nbCells*nbCells;
		int nbFreeCell = BoardUtils.getNbNoPieceCell(listPiece);
		int r = UnityEngine.Random.Range(0, nbFreeCell);
		int i=0;
		int j=0;
		for(;i<nbCell && j<nbCell && (i<r || listPiece[j].type != PieceType.empty);++j)
		{
			if(listPiece[j].type == PieceType.empty)
			{
				 ++i;
			}
		}
		if(j >= nbCell)
		{
			return -1;
		}
		return j;
	}
	
	public static IntVector2 getVectorCoord(int c)
	{
		int y = c / BoardUtils.nbCells;
		int x = c % BoardUtils.nbCells;
		return new IntVector2(x, y);
	}
	
	public static bool isGridPosInList(IntVector2 gridPos, List<IntVector2> list)
	{
		int n = list.ToArray().GetLength(0);
		for (int i = 0; i < n; ++i)
		{
			if (gridPos.x == list[i].x && gridPos.y == list[i].y)
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool isBoardNoPiece(List<PieceInfos> listPiece, PieceColor color)
	{
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(listPiece[i].type != PieceType.empty && listPiece[i].color == color)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Builds a new list of getCopy results, so adding or removing entries on the copy leaves the
	/// source list's membership alone.
	/// </summary>
	public static List<PieceInfos> getBoardCopy(List<PieceInfos> list)
	{
		List<PieceInfos> copy = new List<PieceInfos>();
		int nbCell = nbCells*nbCells;
		for(int i=0;i<nbCell;++i)
		{
			copy.Add(list[i].getCopy());	
		}
		return copy;
	}
}
