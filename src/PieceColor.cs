/// <summary>
/// Enumerates piece colors black and white, with all as a third value.
/// </summary>
public enum PieceColor { black, white, all}
