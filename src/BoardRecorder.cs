/*
 * Keeps one BoardGameInfos per board of a game, numbered from 1 in the public methods and stored
 * at index num - 1: the layout saved by add, the results written later by addInfos, and prev_
 * copies of the results from the round before. Scores are stored cumulative, so per-board points
 * are the difference between neighbouring records. setInfosToPrevPlayer moves the current results
 * into the prev_ fields before a same-levels replay.
 */
using System.Collections.Generic;

public class BoardGameInfos
{
	public float time = -1;
	public int nbErrors;
	public bool succeed;
	public int curScore;

	public float prev_time;
	public int prev_nbErrors;
	public bool prev_succeed;
	public int prev_curScore;

	public List<PieceInfos> listPiece;

	public BoardGameInfos()
	{
		// Time starts at -1 and setInfosToPrevPlayer restores it, so a board not finished in a
		// round keeps -1.
		time = -1;
		nbErrors = 0;
		prev_time = -1;
		prev_nbErrors = 0;
	}
}

public class BoardRecorder
{
	private List<BoardGameInfos> _records;


	public BoardRecorder()
	{
		_records = new List<BoardGameInfos>();
	}

	public void add(List<PieceInfos> piecesInfos)
	{
		BoardGameInfos boardGameInfos = new BoardGameInfos();
		// The record keeps the list returned by BoardUtils.getBoardCopy, not the caller's list.
		boardGameInfos.listPiece = BoardUtils.getBoardCopy(piecesInfos);

		_records.Add(boardGameInfos);	
	}

	public bool isEmpty()
	{
		int size = _records.ToArray().GetLength(0);
		if (size <= 0)
			return true;
		else
			return false;
	}

	public void addInfos(int num,float time, int nbErrors,int curScore, bool succeed)
	{
		// num is 1-based; the record must already exist through add, since the List indexer throws
		// otherwise.
		_records[num -1].nbErrors = nbErrors;
		_records[num -1].time = time;
		_records[num -1].succeed = succeed;
		_records[num -1].curScore = curScore;
	}

	public bool getPieceInfos(List<PieceInfos> piecesInfos,int num)
	{
		 // Converts to a 0-based index; with no record at that number it logs and returns false,
		 // leaving the live list unchanged. Each cell is replaced by its record's getCopy() result
		 // rather than the recorded object.
		 num--;

		int size = _records.ToArray().GetLength(0);
		if (size <= 0 || num >= size)
		{
			UnityEngine.Debug.Log("cant");
			return false;
		}

		int nbCellsInBoard = BoardUtils.nbCells * BoardUtils.nbCells;
		List<PieceInfos> piecesInfosInList = _records[num].listPiece;
		
		for (int i = 0; i < nbCellsInBoard; i++)
			piecesInfos[i] = piecesInfosInList[i].getCopy();

		return true;
	}

	public int getNbRecords()
	{
		return _records.ToArray().GetLength(0);
	}

	public float getTime(int num)
	{
		return _records[num - 1].time;
	}

	public int getNbErrors(int num)
	{
		return _records[num - 1].nbErrors;
	}

	public bool getSucceed(int num)
	{
		return _records[num - 1].succeed;
	}

	public int getPoints(int num)
	{
		// Example: cumulative scores 120 and 200 give board 2 80 points; board 1 gets its whole
		// cumulative score.
		int prev = 0;
		if (num >= 2)
			prev = _records[num -2].curScore;
		
		return _records[num - 1].curScore - prev;
	}

	public float getPrevTime(int num)
	{
		return _records[num - 1].prev_time;
	}
	
	public int getPrevNbErrors(int num)
	{
		return _records[num - 1].prev_nbErrors;
	}
	
	public bool getPrevSucceed(int num)
	{
		return _records[num - 1].prev_succeed;
	}

	public int getPrevPoints(int num)
	{
		int prev = 0;
		if (num >= 2)
			prev = _records[num -2].prev_curScore;
		
		return _records[num - 1].prev_curScore - prev;
	}

	public void reinit()
	{
		_records.Clear();
	}

	public void setInfosToPrevPlayer()
	{
		UnityEngine.Debug.Log("setInfosToPrevPlayer");
		// For each record the current results become prev_ and the current ones reset, ready for
		// the replayed round.
		int size = _records.ToArray().GetLength(0);
		
		for (int i = 0; i < size; i++)
		{
			_records[i].prev_time = _records[i].time;
			_records[i].prev_nbErrors = _records[i].nbErrors;
			_records[i].prev_succeed = _records[i].succeed;
			_records[i].prev_curScore = _records[i].curScore;

			_records[i].time = -1;
			_records[i].nbErrors = 0;
			_records[i].succeed = false;
			_records[i].curScore = 0;
		}
	}
}
