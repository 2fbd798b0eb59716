/*
 * Picks piece types at random in two ways: by casting Random.Range results straight to PieceType,
 * or by drawing without replacement from a bag of pieces. Bag entries are removed as they are
 * drawn, and a joker entry turns into a random type when drawn. initClassic or initCustom refills
 * the bag, and an empty bag yields PieceType.empty.
 */
using System.Collections.Generic;

using UnityEngine;

public class RandomPiece
{
	private List<PieceInfos> avalable;
	
	public RandomPiece ()
	{
		avalable = new List<PieceInfos>();
		initClassic();
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, so this gives the PieceType values 1 to 6.
	/// The other casts here rely on the enum's numbering in the same way.
	/// </summary>
	public static PieceType getRandomPieceType ()
	{
		int rand = Random.Range(1,7);
		return (PieceType) rand;
	}

	public static PieceType getRandomPieceTypeNoKing ()
	{
		int rand = Random.Range(1,6);
		return (PieceType) rand;
	}

	public static PieceType getRandomPieceTypeNoKingNoPawn ()
	{
		int rand = Random.Range(2,6);
		return (PieceType) rand;
	}

	/// <summary>
	/// Rook, bishop and queen each come up with a chance of one in three.
	/// </summary>
	public static PieceType getRandomPieceTypeRookBishopQueen ()
	{
		int rand = Random.Range(0, 3);
		if(rand == 0){ return PieceType.rook; }
		if(rand == 1){ return PieceType.bishop; }
		return PieceType.queen;
	}
	
	/// <summary>
	/// Without noPawn, pawn comes up half the time, and otherwise one of the values 2 to 5, each
	/// with a chance of one in eight. With noPawn, those four values take a quarter each.
	/// </summary>
	public static PieceType getRandomPieceJoker(bool noPawn)
	{
		if(noPawn)
		{
			int rand = Random.Range(2,6);
			return (PieceType) rand;
		}
		
        	if(Random.Range(0, 2) == 0)
        	{
           		 return PieceType.pawn;
       		}

		int rand2 = Random.Range(2,6);
		return (PieceType) rand2;
	}
	
	/// <summary>
	/// Uses the same split as getRandomPieceJoker, but the non-pawn type comes from allowed. An
	/// empty allowed list gives PieceType.empty.
	/// </summary>
	public static PieceType getRandomPieceJokerAllowed(bool noPawn, List<PieceType> allowed)
	{
		if(noPawn)
		{
			return getRandomFromList(allowed);
		}
		
        	if(Random.Range(0, 2) == 0)
        	{
           		 return PieceType.pawn;
       		}
       		
       		return getRandomFromList(allowed);
	}

	public void reInit()
	{
        initClassic();
    }
	
	/// <summary>
	/// The classic bag holds 14 entries: two rooks, a black and a white bishop, two knights and
	/// eight jokers, so a first draw is a joker with a chance of 8 in 14. Colors are stored, but
	/// draws return only the type.
	/// </summary>
	public void initClassic()
	{
        avalable.Clear();
        avalable.Add(new PieceInfos(PieceType.rook, PieceColor.all));
        avalable.Add(new PieceInfos(PieceType.rook, PieceColor.all));
        avalable.Add(new PieceInfos(PieceType.bishop, PieceColor.black));
        avalable.Add(new PieceInfos(PieceType.bishop, PieceColor.white));
        avalable.Add(new PieceInfos(PieceType.knight, PieceColor.all));
        avalable.Add(new PieceInfos(PieceType.knight, PieceColor.all));

        for (int i = 0; i < 8; i++)
        {
            avalable.Add(new PieceInfos(PieceType.joker, PieceColor.all));
        }
    }
    
    /// <summary>
    /// Adds a pair for each of rook, bishop and knight found in allowed, plus eight jokers in every
    /// case; allowed = {rook, knight} gives 12 entries. Other types in allowed add nothing here.
    /// </summary>
    public void initCustom(List<PieceType> allowed)
    {
        avalable.Clear();
		
		if(IsInList(allowed, PieceType.rook))
		{
			avalable.Add(new PieceInfos(PieceType.rook, PieceColor.all));
			avalable.Add(new PieceInfos(PieceType.rook, PieceColor.all));
		}
		
		if(IsInList(allowed, PieceType.bishop))
		{
			avalable.Add(new PieceInfos(PieceType.bishop, PieceColor.black));
			avalable.Add(new PieceInfos(PieceType.bishop, PieceColor.white));
		}
		
		if(IsInList(allowed, PieceType.knight))
		{
			avalable.Add(new PieceInfos(PieceType.knight, PieceColor.all));
			avalable.Add(new PieceInfos(PieceType.knight, PieceColor.all));
		}
		
        for (int i = 0; i < 8; i++)
        {
            avalable.Add(new PieceInfos(PieceType.joker, PieceColor.all));
        }
    }
    
	public PieceType getRandomRealisticPiece(bool noPawn)
	{
		return getRandomFromAvalable(noPawn);
	}
	
	
	private PieceType getRandomFromAvalable(bool noPawn)
	{
        // This equals avalable.Count.
        int length = avalable.ToArray().GetLength(0);
        if (length <= 0)
        {
            return PieceType.empty;
        }

        int r = Random.Range(0, length);
        PieceInfos randInfos = avalable[r];
        // Leaves the entry in the bag. Neither init method adds pawns.
        if (noPawn && randInfos.type == PieceType.pawn)
        {
            return PieceType.empty;
        }

        // The joker is removed before it resolves, and it resolves without regard to any allowed
        // list.
        if (randInfos.type == PieceType.joker)
        {
            avalable.RemoveAt(r);
            return getRandomPieceJoker(noPawn);
        }

        // For example, after 14 draws from a classic bag, every further call returns empty until
        // reInit.
        PieceType returnType = avalable[r].type;
        avalable.RemoveAt(r);
        return returnType;
	}
	
	/// <summary>
	/// Draws in the same way as getRandomFromAvalable, but jokers resolve from allowed through
	/// getRandomPieceJokerAllowed.
	/// </summary>
	public PieceType getRandomFromAvalableAndAllowed(bool noPawn, List<PieceType> allowed)
	{
        int length = avalable.ToArray().GetLength(0);
        if (length <= 0)
        {
            return PieceType.empty;
        }

        int r = Random.Range(0, length);
        PieceInfos randInfos = avalable[r];
        if (noPawn && randInfos.type == PieceType.pawn)
        {
            return PieceType.empty;
        }

        if (randInfos.type == PieceType.joker)
        {
            avalable.RemoveAt(r);
            return getRandomPieceJokerAllowed(noPawn, allowed);
        }

        PieceType returnType = avalable[r].type;
        avalable.RemoveAt(r);
        return returnType;
	}
	
	
	private static PieceType getRandomFromList(List<PieceType> list)
	{
        int length = list.ToArray().GetLength(0);
        if (length <= 0)
        {
            return PieceType.empty;
        }

        int rand = Random.Range(0, length);
		return list[rand];
	}
	
	private static bool IsInList(List<PieceType> list, PieceType pt)
	{
		int length = list.ToArray().GetLength(0);
		for (int i = 0; i < length; i++) {
			if(list[i] == pt)
			{
				return true;
			}
		}
		return false;
	}
}
