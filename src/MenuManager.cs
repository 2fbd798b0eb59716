/*
 * Opens and closes UI panels through their TweenAlpha and TweenScale components. It disables the
 * main menu's 2D colliders while a panel sits over it. A panel counts as open only once its alpha
 * reaches 1, and as closed at alpha 0 or when inactive, so during a fade it is neither. Update
 * counts down a startup timer and a quit timer. The difficulty buttons set the board's game type
 * and difficulty before restarting it.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	public UIWidget _giveUpGUI;
	public UIWidget fillOneGUI;
	public UIWidget eatGUI;
	public UIWidget mainGUI;
	public UIWidget blackScreenGUI;
	public UIWidget getReadyUI;
	public UIWidget goUI;
	public UIWidget timeOverUI;
	//help
	public UIToggle showHelpUI;
	public UIWidget fillOneHelpUI;
	public UIWidget eatHelpUI;
	public UIWidget parametersUI;
	public UIWidget newScoreUI;
	public UIWidget cheaterUI;
	public UIWidget beginConnectUI;
	public UIWidget closeUI;
	public UIWidget connectionErrorUI;
	public GameObject hud;
	
	public Board board;
	public PlayManager playManager;
	public UILabel debugLbl;

	private float closeTimer = 0f;
	/// <summary>
	/// Seconds until startAfterBS runs. Update counts this down, and reaching 0 triggers it once.
	/// </summary>
	private float startTimer = 3f;
	
	
	void Start () {
		
	}

	private void startAfterBS () {

		// A missing GoogleConnected key or a stored 0 opens the connect prompt; any other value
		// goes straight to playManager.forceConnectGooglePlay.
		if (!(PlayerPrefs.HasKey (KeyPref.GoogleConnected)) || PlayerPrefs.GetInt (KeyPref.GoogleConnected) == 0) {
			beginConnect_open();
			
		} else {
			//sign in silently to GC
			playManager.forceConnectGooglePlay();
		}
		
	}
	// Update is called once per frame
	void Update () {

		// Each timer runs only while positive and is pinned at 0 when it expires, so its action
		// fires once.
		if (closeTimer > 0) {
			closeTimer -= Time.deltaTime;
			if (closeTimer <= 0) {
				closeTimer = 0;
				Debug.Log("quit");
				Application.Quit();
			}
		}
		if (startTimer > 0) {
			startTimer -= Time.deltaTime;
			if (startTimer <= 0) {
				Debug.Log ("close");
				startTimer = 0;
				startAfterBS();
			}
		}
	}
	
	public void giveUp_Open() {
		open (_giveUpGUI);
		
	}
	
	public void giveUp_Close() {
		close (_giveUpGUI);
	}
	public bool isGiveUpClosed() {
		return isClosed (_giveUpGUI);
	}
	public bool isGiveUpOpen() {
		return isOpen (_giveUpGUI);
	}

	public void backMainMenu() {
		board.setSameLevelsMode (false);
		board.setStateWaitBSPopMain ();
	}
	public void showScore() {
		board.setStateGiveUp();
	}
	
	public void main_open() {
		mainGUI.gameObject.SetActive (true);
		enableColliders (mainGUI.gameObject, true);
		// Buttons are reset to their Normal state so none stays drawn as pressed when the menu
		// comes back.
		unPushButtons (mainGUI.gameObject);
	}
	
	
	public void fillOne_open() {
		enableColliders (mainGUI.gameObject, false);
		open (fillOneGUI);
	}
	public void fillOne_close() {
		close (fillOneGUI);
		enableColliders (mainGUI.gameObject, true);
		unPushButtons (mainGUI.gameObject);
	}
	
	public void parameters_open() {
		enableColliders (mainGUI.gameObject, false);
		open (parametersUI);
	
	}
	public void parameters_close() {
		close (parametersUI);
		enableColliders (mainGUI.gameObject, true);
		unPushButtons (mainGUI.gameObject);
	}
	public bool isParameters_open () {
		return isOpen (parametersUI);
	}
	
	
	public void newScore_open() {
		open (newScoreUI);
	}
	public void newScore_close() {
		close (newScoreUI);
	}
	public bool isNewScore_closed() {
		return isClosed (newScoreUI);
	}
	
	public void cheater_open() {
		open (cheaterUI);
	}
	
	public void cheater_close() {
		close (cheaterUI);
	}
	public bool isCheater_closed() {
		return isClosed (cheaterUI);
	}
	
	public bool isFillOne_open() {
		return isOpen (fillOneGUI);
	}
	
	public void eat_open() {
		enableColliders (mainGUI.gameObject, false);
		open (eatGUI);
	}
	public void eat_close() {
		close (eatGUI);
		enableColliders (mainGUI.gameObject, true);
		unPushButtons (mainGUI.gameObject);
	}
	public bool isEat_open() {
		return isOpen (eatGUI);
	}
	
	/// <summary>
	/// The black screen only fades in alpha and its colliders are left alone. blackScreenDrop
	/// reverses the fade without deactivating it.
	/// </summary>
	public void blackScreenPop() {
		blackScreenGUI.gameObject.SetActive (true);
		TweenAlpha tweenA = (TweenAlpha) blackScreenGUI.gameObject.GetComponent("TweenAlpha");
		tweenA.PlayForward();
		
	}
	
	public void blackScreenDrop() {
		TweenAlpha tweenA = (TweenAlpha) blackScreenGUI.gameObject.GetComponent("TweenAlpha");
		tweenA.PlayReverse();
	}
	public bool isblackScreen_open() {
		return isOpen (blackScreenGUI);
	}
	public bool isblackScreen_closed() {
		return isClosed (blackScreenGUI);
	}
	
	
	public void fillOne_Easy() {
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.FillOne);
		board.setDifficulty (Difficulty.easy);
		board.restart ();
	}
	public void fillOne_Medium() {
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.FillOne);
		board.setDifficulty (Difficulty.medium);
		board.restart ();
	}
	public void fillOne_Advanced() {
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.FillOne);
		board.setDifficulty (Difficulty.advanced);
		board.restart ();
	}

	public void eat_Easy() {
		
		// The help toggle's value is read when the game is launched and handed to the board before
		// restart.
		board.useMoveHelp(showHelpUI.value);
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.Eat);
		board.setDifficulty (Difficulty.easy);
		board.restart ();
	}
	public void eat_Medium() {
		
		board.useMoveHelp(showHelpUI.value);
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.Eat);
		board.setDifficulty (Difficulty.medium);
		board.restart ();
	}
	public void eat_Advanced() {
		
		board.useMoveHelp(showHelpUI.value);
		mainGUI.gameObject.SetActive (false);
		board.setGameType (GameType.Eat);
		board.setDifficulty (Difficulty.advanced);
		board.restart ();
	}
	
	/// <summary>
	/// Both close calls also re-enable the main menu's colliders.
	/// </summary>
	public void closeAllGameBeginWindows() {
		fillOne_close ();
		eat_close ();
	}



	public bool isInMainMenu() {
		// True only when all four panels over the main menu are closed, so a panel that is still
		// fading keeps this false.
		return isClosed (fillOneGUI) && isClosed (eatGUI) && isClosed (parametersUI) && isClosed(beginConnectUI);
	}

	// end of the game
	public void quit () {
		Debug.Log ("quit app");
		// Update calls Application.Quit once this runs out. Meanwhile the main menu's colliders
		// are off and closeUI is shown.
		closeTimer = 0.1f;//quit in few seconds to avoid errors
		enableColliders (mainGUI.gameObject, false);
		closeUI.gameObject.SetActive (true);
	}
	
	public void getReady_open() {
		open (getReadyUI);
	}
	public void getReady_close() {
		close (getReadyUI);
	}
	
	
	public void go_open() {
		open (goUI);
	}
	public void go_close() {
		close (goUI);
	}
	
	public void timeOver_open() {
		open (timeOverUI);
	}
	public void timeOver_close() {
		close (timeOverUI);
	}
	public bool isTimeOver_open() {
		return isOpen (timeOverUI);
	}


	
	public void fillOne_help_open() {
		open (fillOneHelpUI);
	}

	public void fillOne_help_close() {
		close (fillOneHelpUI);
	}	
	public bool isFillOne_help_open() {
		return isOpen (fillOneHelpUI);
	}
	public bool isFillOne_help_closed() {
		return isClosed (fillOneHelpUI);
	}
	public void eat_help_open() {
		open (eatHelpUI);
	}
	
	public void eat_help_close() {
		close (eatHelpUI);
	}	
	
	public bool isEat_help_open() {
		return isOpen (eatHelpUI);
	}
	public bool isEat_help_closed() {
		return isClosed (eatHelpUI);
	}


	public void beginConnect_open() {
		open (beginConnectUI);
		enableColliders (mainGUI.gameObject, false);
	}
	
	public void beginConnect_close() {
		close (beginConnectUI);
		enableColliders (mainGUI.gameObject, true);
	}


	/// <summary>
	/// Blocks input on the parameters panel in every case, on beginConnect when it is open, and on
	/// the main menu when no panel covers it.
	/// </summary>
	public void connectionError_open() {
		debugLbl.text = "connectionError_open";
		open (connectionErrorUI);
		enableColliders (parametersUI.gameObject, false);
		if (isOpen (parametersUI)) {
			enableColliders (parametersUI.gameObject, false);
		}
		if (isOpen (beginConnectUI)) {
			enableColliders (beginConnectUI.gameObject, false);
		}
		if (isInMainMenu()) {
			enableColliders (mainGUI.gameObject, false);
		}
	}
	
	/// <summary>
	/// Undoes connectionError_open. Parameters colliders are first turned off and then re-enabled
	/// only if that panel is open; beginConnect and the main menu get theirs back under the same
	/// conditions.
	/// </summary>
	public void connectionError_close() {
		debugLbl.text = "connectionError_close";
		close (connectionErrorUI);
		enableColliders (parametersUI.gameObject, false);
		if (isOpen (parametersUI)) {
			enableColliders (parametersUI.gameObject, true);
		}
		if (isOpen (beginConnectUI)) {
			enableColliders (beginConnectUI.gameObject, true);
		}
		if (isInMainMenu()) {
			enableColliders (mainGUI.gameObject, true);
		}
	}
	public bool isbeginConnect_open() {
		return isOpen (beginConnectUI);
	}
	

	/// <summary>
	/// Sets enabled on each Collider2D returned by GetComponentsInChildren, which by default skips
	/// inactive children.
	/// </summary>
	public static void enableColliders(GameObject go, bool state) {
		Collider2D[] cols = go.GetComponentsInChildren<Collider2D>();
		foreach (Collider2D col in cols) {
			col.enabled = state;
		}
	}

	public void closePopups() {
		if (isOpen (connectionErrorUI)) {
			close(connectionErrorUI);
		}
	}

	private void unPushButtons (GameObject go)
	{
		UIButton[] cols = go.GetComponentsInChildren<UIButton>();
		foreach (UIButton col in cols) 
		{
			// Passing true applies the Normal look at once instead of tweening to it.
			col.SetState(UIButtonColor.State.Normal, true);
		}
	}

	public void showHud (bool enable)
	{
		if (enable) 
		{
			hud.SetActive(true);
		} 
		else 
		{
			hud.SetActive(false);
		}
	}

	
	
	/// <summary>
	/// Activates the widget, disables its own colliders and plays both fades forward. The widget
	/// must carry both a TweenAlpha and a TweenScale, or a cast gives null and the Play call
	/// throws.
	/// </summary>
	public static void open(UIWidget widget) {
		widget.gameObject.SetActive (true);
		enableColliders (widget.gameObject, false);
		TweenAlpha tweenA = (TweenAlpha) widget.gameObject.GetComponent("TweenAlpha");
		tweenA.PlayForward();
		TweenScale tweenS = (TweenScale) widget.gameObject.GetComponent("TweenScale");
		tweenS.PlayForward();
	}
	
	/// <summary>
	/// Plays both tweens in reverse without deactivating the object, so isClosed becomes true
	/// through its alpha test once the fade reaches 0.
	/// </summary>
	public static void close(UIWidget widget) {
		enableColliders (widget.gameObject, false);
		TweenAlpha tweenA = (TweenAlpha) widget.gameObject.GetComponent("TweenAlpha");
		tweenA.PlayReverse();
		TweenScale tweenS = (TweenScale) widget.gameObject.GetComponent("TweenScale");
		tweenS.PlayReverse();
	}
	
	
	public static bool isClosed(UIWidget widget) {
		TweenAlpha tweenA = (TweenAlpha) widget.gameObject.GetComponent("TweenAlpha");
		return tweenA.value <= 0 || !widget.gameObject.activeInHierarchy;
	}
	
	public static bool isOpen(UIWidget widget) {
		TweenAlpha tweenA = (TweenAlpha) widget.gameObject.GetComponent("TweenAlpha");
		// Alpha at 1 or above counts as open. Unlike isClosed, this does not check whether the
		// object is active.
		return tweenA.value >= 1;
	}
	
	
	
}
