/// Used as constants for retrieving a purchase's state.
public enum GooglePurchaseState {
	/// <summary>
	/// The explicit values are purchased 0, canceled 1, refunded 2.
	/// </summary>
	PURCHASED	= 0,
	CANCELED	= 1,
	REFUNDED	= 2,
};
