/// <summary>
/// Values rise as the connection progresses, from unconfigured 0 to connected 3. They are explicit,
/// so reordering the members keeps them.
/// </summary>
public enum GPConnectionState {
  STATE_UNCONFIGURED       = 0,  ///< Indicates that Google Play Game Services plugin has not been configured yet.
  STATE_DISCONNECTED       = 1,  ///< Indicates that the user is currently disconnected from Google Play Game services.
  STATE_CONNECTING         = 2,  ///< Indicates that the user is in the process of connecting to Google Play Game services.
  STATE_CONNECTED          = 3,  ///< Indicates that the user is currently connected to Google Play Game services.
};
