/// <summary>
/// Resolution code for in-app purchase.
/// </summary>
public enum GADInAppResolution {
  /// <summary>
  /// Default values run 0 to 3, and success is 0.
  /// </summary>
  RESOLUTION_SUCCESS,
  RESOLUTION_FAILURE,
  RESOLUTION_INVALID_PRODUCT,
  RESOLUTION_CANCELLED
};
