/*
 * Stores a mutable pair of integer coordinates; its + and - operators add or subtract
 * componentwise and return a new instance, leaving both operands unchanged.
 */
using UnityEngine;

public class IntVector2 {
	public int x,y;
	
	//throwaway constructor
	public IntVector2 ()
	{
		x=0;
		y=0;	
	}
	
	//constructor
	public IntVector2 (int xx, int yy)
	{
		x=xx;
		y=yy;
	}

	/// <summary>
	/// For example, (1,2) + (3,4) gives a new (4,6).
	/// </summary>
	public static IntVector2 operator + (IntVector2 v1, IntVector2 v2)
	{
		return new IntVector2 ()  {x=v1.x+v2.x, y=v1.y+v2.y};
	}
	
	public static IntVector2 operator - (IntVector2 v1, IntVector2 v2)
	{
		return new IntVector2 ()  {x=v1.x-v2.x, y=v1.y-v2.y};
	}
}
