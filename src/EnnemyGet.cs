/*
 * Computes, as new lists of grid positions, the cells that a piece of a given type and color
 * reaches on the current board, without writing to shared state. Each entry point dispatches by
 * type to one pattern. All patterns pass candidate cells through addCell, whose allowSameColor
 * flag decides whether cells holding the piece's own color are included. getEats and getMoves
 * exclude own pieces and getEnnemy includes them. showMoves draws a result list onto the help
 * overlays.
 */
using System.Collections.Generic;

using UnityEngine;


public class EnnemyGet
{
	public EnnemyGet()
	{
	}
	
	/// <summary>
	/// For a pawn this gives the diagonal pair and other types use their full pattern; any other
	/// type gives an empty list.
	/// </summary>
	public static List<IntVector2> getEats(IntVector2 gridPos, PieceType type, List<PieceInfos> listPiece, PieceColor color)
	{
		if(type == PieceType.pawn)
		{
			return getPawn(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.rook)
		{
			return getRook(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.knight)
		{
			return getKnight(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.bishop)
		{
			return getBishop(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.queen)
		{
			return getQueen(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.king)
		{
			return getKing(gridPos, listPiece, color, false);
		}

		return new List<IntVector2>();
	}
	
	
	/// <summary>
	/// Same as getEats except that a pawn, like an empty cell, yields an empty list.
	/// </summary>
	public static List<IntVector2> getMoves(IntVector2 gridPos, PieceType type, List<PieceInfos> listPiece, PieceColor color)
	{
		 if(type == PieceType.rook)
		{
			return getRook(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.knight)
		{
			return getKnight(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.bishop)
		{
			return getBishop(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.queen)
		{
			return getQueen(gridPos, listPiece, color, false);
		}
		else if(type == PieceType.king)
		{
			return getKing(gridPos, listPiece, color, false);
		}

		return new List<IntVector2>();
	}
	
	/// <summary>
	/// Passing true keeps own-color cells, so the result is every cell the piece covers rather than
	/// the cells it may enter.
	/// </summary>
	public static List<IntVector2> getEnnemy(IntVector2 gridPos, PieceType type, List<PieceInfos> listPiece, PieceColor color)
	{
		if(type == PieceType.pawn)
		{
			return getPawn(gridPos, listPiece, color, true);
		}
		else if(type == PieceType.rook)
		{
			return getRook(gridPos, listPiece, color, true);
		}
		else if(type == PieceType.knight)
		{
			return getKnight(gridPos, listPiece, color, true);
		}
		else if(type == PieceType.bishop)
		{
			return getBishop(gridPos, listPiece, color, true);
		}
		else if(type == PieceType.queen)
		{
			return getQueen(gridPos, listPiece, color, true);
		}
		else if(type == PieceType.king)
		{
			return getKing(gridPos, listPiece, color, true);
		}

		return new List<IntVector2>();
	}
	
	
	/// <summary>
	/// Each of the four rays stops after the first occupied cell. With allowSameColor false, a
	/// blocking own piece ends the ray without being added.
	/// </summary>
	public static void getLine(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, List<IntVector2> list, bool allowSameColor)
	{
		for(int sX=gridPos.x+1;sX<BoardUtils.nbCells;++sX)
		{
			if(!addCell(gridPos, new IntVector2(sX, gridPos.y), listPiece, color, list, allowSameColor))
			{
				break;
			}
		}
		
		for(int sX=gridPos.x-1;sX>=0;--sX)
		{
			if(!addCell(gridPos, new IntVector2(sX, gridPos.y), listPiece, color, list, allowSameColor))
			{
				break;
			}
		}
		
		for(int sY=gridPos.y+1;sY<BoardUtils.nbCells;++sY)
		{
			if(!addCell(gridPos, new IntVector2(gridPos.x, sY), listPiece, color, list, allowSameColor))
			{
				break;
			}
		}
	
		for(int sY=gridPos.y-1;sY>=0;--sY)
		{
			if(!addCell(gridPos, new IntVector2(gridPos.x, sY), listPiece, color, list, allowSameColor))
			{
				break;
			}
		}
	}
	/// <summary>
	/// These loops have no bounds of their own and end when addCell returns false at the edge or at
	/// a piece.
	/// </summary>
	public static void getDiag(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, List<IntVector2> list, bool allowSameColor)
	{
		int sX = gridPos.x+1;
		int sY = gridPos.y+1;
		while(addCell(gridPos, new IntVector2(sX, sY), listPiece, color, list, allowSameColor))
		{
			++sX;
			++sY;
		}
		
		sX = gridPos.x-1;
		sY = gridPos.y-1;
		while(addCell(gridPos, new IntVector2(sX, sY), listPiece, color, list, allowSameColor))
		{
			--sX;
			--sY;
		}
		
		sX = gridPos.x-1;
		sY = gridPos.y+1;
		while(addCell(gridPos, new IntVector2(sX, sY), listPiece, color, list, allowSameColor))
		{
			--sX;
			++sY;
		}
		
		sX = gridPos.x+1;
		sY = gridPos.y-1;
		while(addCell(gridPos, new IntVector2(sX, sY), listPiece, color, list, allowSameColor))
		{
			++sX;
			--sY;
		}
	}
	
	/// <summary>
	/// White pawns look at y-1 and any other color at y+1. Only the two diagonal cells are tried,
	/// empty or not.
	/// </summary>
	public static List<IntVector2> getPawn(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		if(color == PieceColor.white)
		{
			addCell(gridPos, gridPos+new IntVector2(-1, -1), listPiece, color, list, allowSameColor);
			addCell(gridPos, gridPos+new IntVector2( 1, -1), listPiece, color, list, allowSameColor);
		}
		else
		{
			addCell(gridPos, gridPos+new IntVector2(-1,  1), listPiece, color, list, allowSameColor);
			addCell(gridPos, gridPos+new IntVector2( 1,  1), listPiece, color, list, allowSameColor);
		}
		return list;
	}
	
	
	public static List<IntVector2> getRook(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		getLine(gridPos, listPiece, color, list, allowSameColor);
		return list;
	}
	
	/// <summary>
	/// The eight offsets are tried independently, and the off-board ones are dropped.
	/// </summary>
	public static List<IntVector2> getKnight(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		addCell(gridPos, gridPos+new IntVector2(-2, 1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2(-1, 2), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 1, 2), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 2, 1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 2,-1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 1,-2), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2(-2,-1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2(-1,-2), listPiece, color, list, allowSameColor);
		return list;
	}
	
	public static List<IntVector2> getBishop(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		getDiag(gridPos, listPiece, color, list, allowSameColor);
		return list;
	}
	
	/// <summary>
	/// Concatenates line and diagonal results into one list; no cell can appear in both.
	/// </summary>
	public static List<IntVector2> getQueen(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		getLine(gridPos, listPiece, color, list, allowSameColor);
		getDiag(gridPos, listPiece, color, list, allowSameColor);
		return list;
	}
	
	public static List<IntVector2> getKing(IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, bool allowSameColor)
	{
		List<IntVector2> list = new List<IntVector2>();
		addCell(gridPos, gridPos+new IntVector2(-1, 0), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 1, 0), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 0, 1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 0,-1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 1,-1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2(-1,-1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2(-1, 1), listPiece, color, list, allowSameColor);
		addCell(gridPos, gridPos+new IntVector2( 1, 1), listPiece, color, list, allowSameColor);
		return list;
	}
	
	
	/// <summary>
	/// For an on-board cell: an empty one is added and returns true to continue a ray; an opposing
	/// piece is added and returns false. An own piece is added only when allowSameColor is true,
	/// and returns false either way. An off-board cell adds nothing and returns false. Example: a
	/// white rook at (0, 0) with empty (0, 1) and (0, 2) and a white piece at (0, 3), with
	/// allowSameColor false, gets (0, 1) and (0, 2) on that ray.
	/// </summary>
	private static bool addCell(IntVector2 pieceGridPos, IntVector2 gridPos, List<PieceInfos> listPiece, PieceColor color, List<IntVector2> list, bool allowSameColor)
	{
		if(BoardUtils.isCellOnBound(gridPos))
		{
			bool cont = true;
			PieceInfos p = BoardUtils.getPieceInfos(gridPos, listPiece);
			if(p.type != PieceType.empty)
			{
				cont = false;
				if(p.color == color && !allowSameColor)
				{
					return false;
				}
			}
			list.Add(gridPos);
			return cont;
		}
		return false;
	}
	
	/// <summary>
	/// Marks each listed cell as a move on the help overlay; every position must be on the board.
	/// </summary>
	public static void showMoves(List<IntVector2> list, List<Help> listHelp)
	{
		int n = list.ToArray().GetLength(0);
		for (int i = 0; i < n; ++i)
		{
			listHelp[BoardUtils.getArrayCoord(list[i])].setNewType(HelpType.move);
		}
	}
}
