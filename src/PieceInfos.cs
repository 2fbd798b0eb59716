/*
 * Holds a piece's type and color as a mutable pair that is compared and copied field by field.
 */
using UnityEngine;

public class PieceInfos
{
	public PieceType	type;
	public PieceColor	color;
	
	public PieceInfos()
	{
		type = PieceType.empty;
		color = PieceColor.black;
	}
	
	public PieceInfos(PieceType type_, PieceColor color_)
	{
		type = type_;
		color = color_;
	}

	/// <summary>
	/// Throws NullReferenceException when infos is null.
	/// </summary>
	public bool compare(PieceInfos infos)
	{
		return (type == infos.type && color == infos.color);
	}

	public void set(PieceInfos infos)
	{
		type = infos.type;
		color = infos.color;
	}

		public PieceInfos getCopy ()
	{
		return new PieceInfos(){ type = type, color = color };
	}
}
