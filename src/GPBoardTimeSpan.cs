/// <summary>
/// Spans widen as the value rises: today 0, week 1, all time 2.
/// </summary>
public enum GPBoardTimeSpan {
	TODAY    = 0, ///< Time span describing a daily maximum.
	WEEK     = 1, ///< Time span describing a weekly maximum.
	ALL_TIME = 2, ///< Time span describing an all-time maximum.
};
