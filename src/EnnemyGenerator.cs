/*
 * Builds the attack map for one color and draws it onto help overlays. recompute clears every
 * EnnemyInfos, then for each piece of that color dispatches by type to a pattern. The pattern
 * marks each covered cell as enabled and appends the attacker's position. The piece and enemy
 * lists share the BoardUtils indexing and must hold nbCells*nbCells entries. The show methods read
 * that map, and the piece list for attacker types, to set Help types: safe empty cells, all
 * attacked cells, or one offending cell with its attackers and the cells between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnnemyGenerator
{
	public EnnemyGenerator() {
	}
	
	public static void clear(List<EnnemyInfos> listEnnemy)
	{
		int nbCell = BoardUtils.nbCells*BoardUtils.nbCells;
		for(int i=0;i<nbCell;++i)
		{
			listEnnemy[i].clear();
		}
	}
	
	/// <summary>
	/// The clear is required because setCaseEnnemy only appends. Without it, attacker lists would
	/// grow with each call and cells no longer covered would stay enabled.
	/// </summary>
	public static void recompute(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		clear(listEnnemy);
		for(int y=0;y<BoardUtils.nbCells;++y)
		{
			for(int x=0;x<BoardUtils.nbCells;++x)
			{
				PieceInfos p = listPiece[BoardUtils.getArrayCoord2(x, y)];
				if(p.type != PieceType.empty && p.color == color)
				{
					setEnnemy(new IntVector2(x, y), p.type, listEnnemy, listPiece, color);
				}
			}
		}
	}
	
	/// <summary>
	/// Any type outside the six listed, such as empty, marks nothing.
	/// </summary>
	public static void setEnnemy(IntVector2 gridPos, PieceType type, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		if(type == PieceType.pawn)
		{
			setPawn(gridPos, listEnnemy, listPiece, color);
		}
		else if(type == PieceType.rook)
		{
			setRook(gridPos, listEnnemy, listPiece, color);
		}
		else if(type == PieceType.knight)
		{
			setKnight(gridPos, listEnnemy, listPiece, color);
		}
		else if(type == PieceType.bishop)
		{
			setBishop(gridPos, listEnnemy, listPiece, color);
		}
		else if(type == PieceType.queen)
		{
			setQueen(gridPos, listEnnemy, listPiece, color);
		}
		else if(type == PieceType.king)
		{
			setKing(gridPos, listEnnemy, listPiece, color);
		}
	}
	
	/// <summary>
	/// Marks an on-board cell as covered and records the attacker, whatever sits there, including
	/// pieces of the same color. Returns true only for an empty on-board cell, which lets sliding
	/// patterns continue. An occupied cell is marked but ends the ray, and an off-board cell
	/// returns false without touching the lists.
	/// </summary>
	private static bool setCaseEnnemy(IntVector2 pieceGridPos, IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		if(BoardUtils.isCellOnBound(gridPos))
		{
			bool cont = true;
			PieceInfos p = BoardUtils.getPieceInfos(gridPos, listPiece);
			if(p.type != PieceType.empty)
			{
				cont = false;
			}
			EnnemyInfos e = listEnnemy[BoardUtils.getArrayCoord(gridPos)];
			e.enabled = true;
			e.piecePosList.Add(pieceGridPos);
			return cont;
		}
		return false;
	}
	
	/// <summary>
	/// Casts four orthogonal rays outward from the piece; each ray stops after the first occupied
	/// cell or at the edge.
	/// </summary>
	public static void setLine(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		for(int sX=gridPos.x+1;sX<BoardUtils.nbCells;++sX)
		{
			if(!setCaseEnnemy(gridPos, new IntVector2(sX, gridPos.y), listEnnemy, listPiece, color))
			{
				break;
			}
		}
		
		for(int sX=gridPos.x-1;sX>=0;--sX)
		{
			if(!setCaseEnnemy(gridPos, new IntVector2(sX, gridPos.y), listEnnemy, listPiece, color))
			{
				break;
			}
		}
		
		for(int sY=gridPos.y+1;sY<BoardUtils.nbCells;++sY)
		{
			if(!setCaseEnnemy(gridPos, new IntVector2(gridPos.x, sY), listEnnemy, listPiece, color))
			{
				break;
			}
		}
	
		for(int sY=gridPos.y-1;sY>=0;--sY)
		{
			if(!setCaseEnnemy(gridPos, new IntVector2(gridPos.x, sY), listEnnemy, listPiece, color))
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// The diagonal rays have no loop bound of their own; they end when setCaseEnnemy reports an
	/// off-board or occupied cell. From (6, 6) the up-right ray marks (7, 7) and stops at (8, 8).
	/// </summary>
	public static void setDiag(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		int sX = gridPos.x+1;
		int sY = gridPos.y+1;
		while(setCaseEnnemy(gridPos, new IntVector2(sX, sY), listEnnemy, listPiece, color))
		{
			++sX;
			++sY;
		}
		
		sX = gridPos.x-1;
		sY = gridPos.y-1;
		while(setCaseEnnemy(gridPos, new IntVector2(sX, sY), listEnnemy, listPiece, color))
		{
			--sX;
			--sY;
		}
		
		sX = gridPos.x-1;
		sY = gridPos.y+1;
		while(setCaseEnnemy(gridPos, new IntVector2(sX, sY), listEnnemy, listPiece, color))
		{
			--sX;
			++sY;
		}
		
		sX = gridPos.x+1;
		sY = gridPos.y-1;
		while(setCaseEnnemy(gridPos, new IntVector2(sX, sY), listEnnemy, listPiece, color))
		{
			++sX;
			--sY;
		}
	}
	
	public static bool isEnnemy(IntVector2 gridPos, List<EnnemyInfos> listEnnemy)
	{
		return listEnnemy[BoardUtils.getArrayCoord(gridPos)].enabled;
	}
	
	/// <summary>
	/// Marks only the two diagonal cells at y-1, for either color.
	/// </summary>
	public static void setPawn(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1, -1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1, -1), listEnnemy, listPiece, color);
	}
	
	
	public static void setRook(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setLine(gridPos, listEnnemy, listPiece, color);
	}
	
	public static void setKnight(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-2, 1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1, 2), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1, 2), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 2, 1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 2,-1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1,-2), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-2,-1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1,-2), listEnnemy, listPiece, color);
	}
	
	public static void setBishop(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setDiag(gridPos, listEnnemy, listPiece, color);
	}
	
	public static void setQueen(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setLine(gridPos, listEnnemy, listPiece, color);
		setDiag(gridPos, listEnnemy, listPiece, color);
	}
	
	public static void setKing(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, PieceColor color)
	{
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1, 0), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1, 0), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 0, 1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 0,-1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1,-1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1,-1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2(-1, 1), listEnnemy, listPiece, color);
		setCaseEnnemy(gridPos, gridPos+new IntVector2( 1, 1), listEnnemy, listPiece, color);
	}

	
	/// <summary>
	/// Marks the cells strictly between two positions on a shared row, column or diagonal; pawns,
	/// knights and kings have no intermediate path. From (4, 1) to (4, 6): start is 2 and the count
	/// is 4, so y runs 2 to 5. From (2, 2) to (5, 5): both signs are 1, the start is (3, 3) and the
	/// count is 2, marking (3, 3) and (4, 4). The diagonal branch takes equal x and y distances as
	/// given.
	/// </summary>
	public static void showEnnemyPath(IntVector2 coord1, IntVector2 coord2, PieceType type, List<Help> listHelp)
	{
		if(type == PieceType.pawn || type == PieceType.knight || type == PieceType.king)
		{
			return;
		}
		
		if(coord1.x == coord2.x)
		{
			int start = Mathf.Min(coord1.y, coord2.y)+1;
			int end = Mathf.Abs(coord1.y-coord2.y)-1;
			
			for(int i=0;i<end;++i)
			{
				listHelp[BoardUtils.getArrayCoord2(coord1.x, start+i)].setNewType(HelpType.ennemy);
			}
		}
		else if(coord1.y == coord2.y)
		{
			int start = Mathf.Min(coord1.x, coord2.x)+1;
			int end = Mathf.Abs(coord1.x-coord2.x)-1;
			
			for(int i=0;i<end;++i)
			{
				listHelp[BoardUtils.getArrayCoord2(start+i, coord1.y)].setNewType(HelpType.ennemy);
			}
		}
		else
		{
			int signX = (int)Mathf.Sign(coord2.x-coord1.x);
			int signY = (int)Mathf.Sign(coord2.y-coord1.y);
			
			int startX = coord1.x+signX;
			int startY = coord1.y+signY;
			
			int end = Mathf.Abs(coord1.x-coord2.x)-1;
			
			for(int i=0;i<end;++i)
			{
				listHelp[BoardUtils.getArrayCoord2(startX+i*signX, startY+i*signY)].setNewType(HelpType.ennemy);
			}
		}
	}
	
	/// <summary>
	/// Marks the cell as an error, each recorded attacker as cur_ennemy, and the path from the cell
	/// to each attacker. It reads the piece list for each attacker's type, so the map must match
	/// the current board.
	/// </summary>
	public static void showError(IntVector2 gridPos, List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, List<Help> listHelp)
	{
		int index = BoardUtils.getArrayCoord(gridPos);
		listHelp[index].setNewType(HelpType.error);
		EnnemyInfos infos = listEnnemy[index];
		int nbPiecePos = infos.piecePosList.ToArray().GetLength(0);
		for(int i=0;i<nbPiecePos;++i)
		{
			IntVector2 v = infos.piecePosList[i];
			listHelp[BoardUtils.getArrayCoord(v)].setNewType(HelpType.cur_ennemy);
			PieceType type = BoardUtils.getPieceInfos(v, listPiece).type;
			EnnemyGenerator.showEnnemyPath(gridPos, v, type, listHelp);
		}
	}
	
	/// <summary>
	/// Highlights every cell that is both unattacked and empty, the same cells that getRemainCells
	/// counts.
	/// </summary>
	public static void showBoardWin(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, List<Help> listHelp)
	{
		int nbCell = BoardUtils.nbCells*BoardUtils.nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(!listEnnemy[i].enabled && listPiece[i].type == PieceType.empty)
			{
				listHelp[i].setNewType(HelpType.help);
			}
		}
	}
	
	/// <summary>
	/// Marks every covered cell, occupied ones included.
	/// </summary>
	public static void showEnnemies(List<EnnemyInfos> listEnnemy, List<PieceInfos> listPiece, List<Help> listHelp)
	{
		int nbCell = BoardUtils.nbCells*BoardUtils.nbCells;
		for(int i=0;i<nbCell;++i)
		{
			if(listEnnemy[i].enabled)
			{
				listHelp[i].setNewType(HelpType.ennemy);
			}
		}
	}
}
