/**
 * Used as a constants for the user's gender.
 */
public enum GoogleGenger {
	/// <summary>
	/// Values run opposite to the listed order: Female 0, Male 1, Unknown 2.
	/// </summary>
	Unknown		= 2,
	Male      = 1,
	Female    = 0,
};
