/// <summary>
/// The explicit values 0 and 1 stay fixed even if the members are reordered.
/// </summary>
public enum GPAchievementType {
	TYPE_STANDARD				= 0,	///< Represents the 'standard' achievement type.
	TYPE_INCREMENTAL		= 1,	///< Represents the 'incremental' achievement type.
};
