/*
 * Picks the localization language on wake and keeps the screen from sleeping. Each frame it
 * updates input before the board, so the board reads this frame's click state.
 */
using UnityEngine;

public class MainLoop : MonoBehaviour {
	
	public Board _board;
	public InputManager2 _inputManager;
	public TextAsset localisationFile;


	void Awake() {
		detectLanguage ();
	}


	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
	// Update is called once per frame
	void Update () {
		//input
		_inputManager.doUpdate ();
		//update board
		_board.doUpdate ();

	}
	
	public void changeLanguage() {
		if (Localization.language == "French") {
			Localization.language = "English";
		} else {
			Localization.language = "French";
		}
		PlayerPrefs.SetString (KeyPref.Language, Localization.language);
	}
	
	/// <summary>
	/// A saved choice wins. Otherwise Android follows the system language between French and
	/// English, and other platforms use French.
	/// </summary>
	private void detectLanguage() {
		if (PlayerPrefs.HasKey (KeyPref.Language)) {
			Localization.language = PlayerPrefs.GetString (KeyPref.Language);
			return;
		}
		
		if(Application.platform == RuntimePlatform.Android) {
			if(Application.systemLanguage == SystemLanguage.French) {
				Localization.language = "French";
				
			} else {
				Localization.language = "English";
			}
		}
		else {
			Localization.language = "French";	//default for dev
		}
	}
}
