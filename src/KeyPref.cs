/*
 * PlayerPrefs key names for the saved language and the Google connection flag.
 */
using UnityEngine;

public class KeyPref {

	public const string Language = "language";
	public const string GoogleConnected = "google_connected";
}
