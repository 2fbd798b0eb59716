using UnityEngine;

/// <summary>
/// Listed row by row on a 3x3 grid, so value / 3 gives the row and value % 3 the column. For
/// example, Right = 5 is row 1, column 2.
/// </summary>
public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }
