using UnityEngine;

/// Enum representing various banner sizes.
public enum GADBannerSize {
  /// Represents a width of 320 and a height of 50.
  BANNER = 1,

  /// <summary>
  /// No value given, so this follows BANNER = 1 and is 2. MEDIUM_RECTANGLE ends at 5.
  /// </summary>
  SMART_BANNER,

  /// Represents a width of 468 and a height of 60.
  FULL_BANNER,

  /// Represents a width of 728 and a height of 90.
  LEADERBOARD,

  /// Represents a width of 300 and a height of 250.
  MEDIUM_RECTANGLE,
}
