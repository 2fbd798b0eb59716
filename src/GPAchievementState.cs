/// <summary>
/// Values are set explicitly, so reordering the members keeps their numbers.
/// </summary>
public enum GPAchievementState {
  STATE_UNLOCKED  = 0,  ///< Represents 'unlocked' state.
  STATE_REVEALED  = 1,  ///< Represents 'revealed' state.
  STATE_HIDDEN    = 2,  ///< Represents 'hidden' state.
};
