/**
 * Represents the sets of scores that can be retrieved from the leaderboard.
 */
public enum GPCollectionType {
	/// <summary>
	/// The explicit values are global 0 and friends 1.
	/// </summary>
	GLOBAL    = 0, ///< Represents the global scores.
	FRIENDS   = 1, ///< Represents the scores of the user's friends.
};
