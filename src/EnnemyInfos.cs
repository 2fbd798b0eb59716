/*
 * Attack state of one cell: whether any piece covers it, and the grid positions of those pieces.
 */
using System.Collections.Generic;

using UnityEngine;


public class EnnemyInfos
{
	public bool enabled;
	
	public List<IntVector2> piecePosList;
	
	public EnnemyInfos()
	{
		this.enabled = false;
		this.piecePosList = new List<IntVector2>();
	}
	
	public void clear()
	{
		this.enabled = false;
		piecePosList.Clear();
	}
}
