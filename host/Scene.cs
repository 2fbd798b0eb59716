// The host's scene: what the game's Unity scene would hold. It makes the scripts' objects, each
// wired to the others as src/'s public fields say, the widgets, labels and buttons they name, and
// the piece and help prefabs; then it lets a player tap, press a button, go back and print the
// screen. No game rule lives here: every label, popup and board shown is set by src/'s scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class Scene
{
	private readonly List<(GameObject button, Action click)> _buttons = new List<(GameObject, Action)>();
	private Camera _camera;

	public Board board;
	public MenuManager menuManager;

	/// <summary>
	/// Scene starts by making the piece and help models, and show later reads the Animator state of
	/// each piece and help. build runs as the callback given to PlayerLoop.load, and it alone
	/// assigns board, menuManager and _camera, so they stay null until that callback has run.
	/// </summary>
	public Scene()
	{
		GameObject pieceModel = new GameObject("piece");
		pieceModel.AddComponent<Animator>();
		Piece piece = pieceModel.AddComponent<Piece>();
		GameObject helpModel = new GameObject("help");
		helpModel.AddComponent<Animator>();
		helpModel.AddComponent<SpriteRenderer>();
		Help help = helpModel.AddComponent<Help>();
		PlayerLoop.load(() => build(piece, help));
	}

	/// <summary>
	/// Objects are made first, then the widgets and buttons with their click actions, and only then
	/// are the scripts' public fields wired to each other. Each button's action is the matching
	/// public method of a script made above it, so press calls straight into src/'s code.
	/// </summary>
	private void build(Piece pieceModel, Help helpModel)
	{
		Screen.width = 1080;
		Screen.height = 1920;
		GameObject cameraObject = new GameObject("MainCamera");
		cameraObject.transform.position = new Vector3(0, 0, -10);
		_camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<MainCamera>();
		GameObject root = new GameObject("UIRoot");
		root.AddComponent<UIRoot>();
		root.AddComponent<UIRootAdjustment>();

		MainLoop mainLoop = new GameObject("MainLoop").AddComponent<MainLoop>();
		InputManager2 inputManager = new GameObject("InputManager2").AddComponent<InputManager2>();
		board = new GameObject("Board").AddComponent<Board>();
		Chrono chrono = new GameObject("Chrono").AddComponent<Chrono>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		Score score = new GameObject("Score").AddComponent<Score>();
		AdviceManager advice = new GameObject("AdviceManager").AddComponent<AdviceManager>();
		AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
		ScoreMenuManager scoreMenu = new GameObject("ScoreMenuManager").AddComponent<ScoreMenuManager>();
		PlayManager playManager = new GameObject("PlayManager").AddComponent<PlayManager>();
		menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
		FaceBookManager facebook = new GameObject("FaceBookManager").AddComponent<FaceBookManager>();

		UILabel debugLabel = label("debugLabel", root);
		UILabel debugLbl = label("debugLbl", root);
		UILabel statutLbl = label("statutLbl", root);
		UILabel statutLblUI = label("statutLblUI", root);

		// The splash, shown at start, and the main menu under it.
		UIWidget splash = popup("splash", root);
		// Every other popup starts at tweenFactor 0 and so counts as hidden to visible(). Setting
		// the splash to 1 makes it the one popup shown at start.
		splash.GetComponent<TweenAlpha>().tweenFactor = 1f;
		splash.gameObject.AddComponent<UIStartBS>().title = label("title", splash.gameObject, false);
		// The main menu gets no TweenAlpha, so only its active state decides whether visible()
		// sees it.
		UIWidget mainGUI = child("mainGUI", root).AddComponent<UIWidget>();
		button("fillOne_open", mainGUI, menuManager.fillOne_open);
		button("eat_open", mainGUI, menuManager.eat_open);
		button("parameters_open", mainGUI, menuManager.parameters_open);
		button("showLeaderBoards", mainGUI, playManager.showLeaderBoards);
		button("showAchievements", mainGUI, playManager.showAchievements);
		button("quit", mainGUI, menuManager.quit);

		UIWidget fillOneGUI = popup("fillOneGUI", root);
		button("fillOne_Easy", fillOneGUI, menuManager.fillOne_Easy);
		button("fillOne_Medium", fillOneGUI, menuManager.fillOne_Medium);
		button("fillOne_Advanced", fillOneGUI, menuManager.fillOne_Advanced);
		button("fillOne_help_open", fillOneGUI, menuManager.fillOne_help_open);
		button("fillOne_close", fillOneGUI, menuManager.fillOne_close);
		UIWidget fillOneHelpUI = helpPopup("fillOneHelpUI", root);
		button("fillOne_help_close", fillOneHelpUI, menuManager.fillOne_help_close);

		UIWidget eatGUI = popup("eatGUI", root);
		button("eat_Easy", eatGUI, menuManager.eat_Easy);
		button("eat_Medium", eatGUI, menuManager.eat_Medium);
		button("eat_Advanced", eatGUI, menuManager.eat_Advanced);
		button("eat_help_open", eatGUI, menuManager.eat_help_open);
		button("eat_close", eatGUI, menuManager.eat_close);
		// The toggle is not made by button(), so it gets its own Collider2D and its own _buttons
		// entry. tappable reads the collider of every entry and would fail on an entry without
		// one. Pressing showHelpUI flips the value, which starts on.
		GameObject toggleObject = child("showHelpUI", eatGUI.gameObject);
		UIToggle showHelpUI = toggleObject.AddComponent<UIToggle>();
		showHelpUI.value = true;
		toggleObject.AddComponent<Collider2D>();
		_buttons.Add((toggleObject, () => showHelpUI.value = !showHelpUI.value));
		UIWidget eatHelpUI = helpPopup("eatHelpUI", root);
		button("eat_help_close", eatHelpUI, menuManager.eat_help_close);

		// The help text is seen through a second camera.
		GameObject helpCamera = new GameObject("helpCamera");
		helpCamera.AddComponent<Camera>();
		UIViewport viewport = helpCamera.AddComponent<UIViewport>();
		viewport.sourceCamera = _camera;
		viewport.topLeft = child("helpTopLeft", root).transform;
		viewport.topLeft.position = new Vector3(-0.4f, 0.6f, 0);
		viewport.bottomRight = child("helpBottomRight", root).transform;
		viewport.bottomRight.position = new Vector3(0.4f, -0.4f, 0);

		UIWidget parametersUI = popup("parametersUI", root);
		button("changeLanguage", parametersUI, mainLoop.changeLanguage);
		// The GameObject of the Google Play button is kept so that the connect and disconnect
		// labels, made further down, become its children.
		GameObject connect = button("connectGooglePlay", parametersUI, playManager.connectGooglePlay).gameObject;
		button("loginEvent", parametersUI, facebook.loginEvent);
		button("parameters_close", parametersUI, menuManager.parameters_close);
		UIWidget beginConnectUI = popup("beginConnectUI", root);
		button("forceConnectGooglePlay", beginConnectUI, playManager.forceConnectGooglePlay);
		button("beginConnect_close", beginConnectUI, menuManager.beginConnect_close);
		UIWidget connectionErrorUI = popup("connectionErrorUI", root);
		button("connectionError_close", connectionErrorUI, menuManager.connectionError_close);

		// The game's screens.
		GameObject hud = child("hud", root, false);
		hud.AddComponent<UIWidget>();
		button("giveUp_Open", hud, menuManager.giveUp_Open);
		UIWidget giveUpGUI = popup("_giveUpGUI", root);
		button("showScore", giveUpGUI, menuManager.showScore);
		button("backMainMenu", giveUpGUI, menuManager.backMainMenu);
		button("giveUp_Close", giveUpGUI, menuManager.giveUp_Close);
		UIWidget scoreWidget = child("_scoreWidgetGUI", root, false).AddComponent<UIWidget>();
		button("replay", scoreWidget, scoreMenu.replay);
		button("sameLevelWarn_open", scoreWidget, scoreMenu.sameLevelWarn_open);
		// This is the second button named backMainMenu, after the one in _giveUpGUI. press takes
		// the first of the two that is tappable at that moment, in the order they were made.
		button("backMainMenu", scoreWidget, menuManager.backMainMenu);
		UIButton leftArrow = button("leftArrow", scoreWidget, board.nextBoardLeft);
		UIButton rightArrow = button("rightArrow", scoreWidget, board.nextBoardRight);
		button("showCurLeaderBoards", scoreWidget, playManager.showCurLeaderBoards);
		button("postScoreEvent", scoreWidget, facebook.postScoreEvent);
		UIWidget sameLevelWarnUI = popup("sameLevelWarnUI", root);
		button("replaySameLevels", sameLevelWarnUI, scoreMenu.replaySameLevels);
		button("sameLevelWarn_close", sameLevelWarnUI, scoreMenu.sameLevelWarn_close);
		UIWidget newScoreUI = popup("newScoreUI", root);
		button("newScore_close", newScoreUI, menuManager.newScore_close);
		UIWidget cheaterUI = popup("cheaterUI", root);
		button("cheater_close", cheaterUI, menuManager.cheater_close);
		UIWidget closeUI = child("closeUI", root, false).AddComponent<UIWidget>();

		mainLoop._board = board;
		mainLoop._inputManager = inputManager;

		board.cam = _camera;
		board.pieceModel = pieceModel;
		board.helpModel = helpModel;
		board._inputManager = inputManager;
		board.chrono = chrono;
		board._soundManager = sound;
		board.score = score;
		board.menuManager = menuManager;
		board._advice = advice;
		board._adsManager = ads;
		board.scoreMenu = scoreMenu;
		board.playManager = playManager;
		board.debugLabel = debugLabel;

		chrono.chronoGUI = label("chronoGUI", hud);
		chrono.soundmanager = sound;
		chrono.debugLbl = debugLbl;

		// Each name must be a public field of SoundManager. GetField(name) returns null otherwise,
		// and the SetValue call then throws, which stops build. Each sound becomes its own
		// AudioSource child of the SoundManager object.
		foreach (string name in new[] { "put1", "put2", "put3", "put4", "put5", "error1", "error2", "error3", "error4", "error5", "error6", "error7", "eat1", "eat2", "eat3", "clock", "clockEnd", "gameBegin" })
		{
			AudioSource source = child(name, sound.gameObject).AddComponent<AudioSource>();
			typeof(SoundManager).GetField(name).SetValue(sound, source);
		}

		score.scoreGUI = label("scoreGUI", hud);
		score.bonusGUI = label("bonusGUI", hud, false);
		score.trophy1 = trophy("trophy1", hud);
		score.trophy2 = trophy("trophy2", hud);
		score.trophy3 = trophy("trophy3", hud);
		score._soundmanager = sound;

		advice._advicesUI = label("_advicesUI", hud);
		advice._difficultyUI = label("_difficultyUI", hud);
		advice._boardNumUI = label("_boardNumUI", hud);

		ads.debugLbl = debugLbl;

		scoreMenu.board = board;
		scoreMenu._scoreWidgetGUI = scoreWidget;
		// These labels and the sprites below are filled the same way, by reflection on
		// ScoreMenuManager's public fields. All of them are children of the score widget, which is
		// inactive, so they are shown only once that widget is turned on.
		foreach (string name in new[] { "_scoreGUI", "_boardGUI", "_timeGUI", "_errorGUI", "_pointsGUI", "_prevPlayerGUI", "_prevTimeGUI", "_prevErrorGUI", "_prevScoreGUI", "_prevPointsGUI", "_scoreSubmitGUI" })
		{
			typeof(ScoreMenuManager).GetField(name).SetValue(scoreMenu, label(name, scoreWidget.gameObject));
		}
		foreach (string name in new[] { "valYesIcon", "valNoIcon", "valPrevYesIcon", "valPrevNoIcon", "endTrophy1", "endTrophy2", "endTrophy3", "subTrophy1", "subTrophy2", "subTrophy3" })
		{
			typeof(ScoreMenuManager).GetField(name).SetValue(scoreMenu, child(name, scoreWidget.gameObject).AddComponent<UISprite>());
		}
		scoreMenu.leftArrow = leftArrow;
		scoreMenu.rightArrow = rightArrow;
		scoreMenu.sameLevelWarnUI = sameLevelWarnUI;

		playManager.scoreMenu = scoreMenu;
		playManager.board = board;
		playManager.score = score;
		playManager.connectButtonLblUI = label("connectButtonLblUI", connect);
		playManager.disconnectButtonLblUI = label("disconnectButtonLblUI", connect);
		playManager.userLblUI = label("userLblUI", parametersUI.gameObject);
		playManager.statutLblUI = statutLblUI;
		playManager.statutOnlineLblUI = label("statutOnlineLblUI", parametersUI.gameObject);
		playManager.statutOfflineLblUI = label("statutOfflineLblUI", parametersUI.gameObject);
		playManager.statutConnectingLblUI = label("statutConnectingLblUI", parametersUI.gameObject);
		playManager.avatar = child("avatar", parametersUI.gameObject).AddComponent<UI2DSprite>();
		playManager.menuManager = menuManager;
		playManager.connectionStatut = label("connectionStatut", parametersUI.gameObject);
		playManager.connectionErrorLbl = label("connectionErrorLbl", connectionErrorUI.gameObject);
		playManager.debugLbl = debugLbl;

		menuManager._giveUpGUI = giveUpGUI;
		menuManager.fillOneGUI = fillOneGUI;
		menuManager.eatGUI = eatGUI;
		menuManager.mainGUI = mainGUI;
		// These four popups are used only through menuManager, so they are made where they are
		// assigned. Like every popup, they start faded out.
		menuManager.blackScreenGUI = popup("blackScreenGUI", root);
		menuManager.getReadyUI = popup("getReadyUI", root);
		menuManager.goUI = popup("goUI", root);
		menuManager.timeOverUI = popup("timeOverUI", root);
		menuManager.showHelpUI = showHelpUI;
		menuManager.fillOneHelpUI = fillOneHelpUI;
		menuManager.eatHelpUI = eatHelpUI;
		menuManager.parametersUI = parametersUI;
		menuManager.newScoreUI = newScoreUI;
		menuManager.cheaterUI = cheaterUI;
		menuManager.beginConnectUI = beginConnectUI;
		menuManager.closeUI = closeUI;
		menuManager.connectionErrorUI = connectionErrorUI;
		menuManager.hud = hud;
		menuManager.board = board;
		menuManager.playManager = playManager;
		menuManager.debugLbl = debugLbl;

		facebook.board = board;
		facebook.score = score;
		facebook.statutLbl = statutLbl;
	}

	/// <summary>
	/// The parent is set before SetActive. A child made active under an inactive parent, such as
	/// the hud, is still inactive in the hierarchy.
	/// </summary>
	private static GameObject child(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	private static UILabel label(string name, GameObject parent, bool active = true)
	{
		return child(name, parent, active).AddComponent<UILabel>();
	}

	/// <summary>
	/// A popup starts closed (alpha 0); when its fade ends, UIEnableColliders turns its buttons
	/// back on.
	/// </summary>
	private static UIWidget popup(string name, GameObject parent)
	{
		GameObject go = child(name, parent);
		UIWidget widget = go.AddComponent<UIWidget>();
		// Both tweens start disabled at factor 0. visible() therefore hides the popup and
		// everything under it until a script plays its TweenAlpha forward.
		go.AddComponent<TweenAlpha>().enabled = false;
		go.AddComponent<TweenScale>().enabled = false;
		go.GetComponent<TweenAlpha>().onFinished = go.AddComponent<UIEnableColliders>().enable;
		return widget;
	}

	private static UIWidget helpPopup(string name, GameObject parent)
	{
		UIWidget widget = popup(name, parent);
		// The help popup's scroll view and scroll bar are its own children, handed to
		// UIPrecacheTweens. The scroll bar also carries UIForceScrollBarTop.
		UIPrecacheTweens precache = widget.gameObject.AddComponent<UIPrecacheTweens>();
		precache.scrollview = child("scrollview", widget.gameObject).AddComponent<UIScrollView>();
		GameObject scrollbar = child("scrollbar", widget.gameObject);
		precache.scrollbar = scrollbar.AddComponent<UIScrollBar>();
		scrollbar.AddComponent<UIForceScrollBarTop>();
		return widget;
	}

	private static Trophy trophy(string name, GameObject parent)
	{
		// A trophy starts inactive, with its own tweens, disabled like a popup's, and its own
		// AudioSource as bonus_sound.
		GameObject go = child(name, parent, false);
		go.AddComponent<UISprite>();
		go.AddComponent<TweenAlpha>().enabled = false;
		go.AddComponent<TweenScale>().enabled = false;
		Trophy trophy = go.AddComponent<Trophy>();
		trophy.bonus_sound = go.AddComponent<AudioSource>();
		return trophy;
	}

	private UIButton button(string name, Component parent, Action click)
	{
		return button(name, parent.gameObject, click);
	}

	private UIButton button(string name, GameObject parent, Action click)
	{
		// The Collider2D is what tappable checks, so a script can block a button by disabling its
		// collider without hiding it.
		GameObject go = child(name, parent);
		go.AddComponent<Collider2D>();
		_buttons.Add((go, click));
		return go.AddComponent<UIButton>();
	}

	/// <summary>
	/// A button can be tapped when it is active in the hierarchy, its collider is on, and no popup
	/// above it is faded out.
	/// </summary>
	private static bool tappable(GameObject go)
	{
		// Every entry in _buttons has a Collider2D, because button() and the toggle both add one.
		// The GetComponent call therefore does not return null here.
		return visible(go) && go.GetComponent<Collider2D>().enabled;
	}

	private static bool visible(GameObject go)
	{
		// The walk starts at the object itself and goes up to the root. For example, a button
		// under fillOneGUI whose TweenAlpha is at 0 is hidden even though it and all its parents
		// are active. Any ancestor at alpha 0 or below hides the object, whatever the objects
		// above it hold.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			TweenAlpha alpha = t.gameObject.GetComponent<TweenAlpha>();
			if (alpha != null && alpha.value <= 0f)
			{
				return false;
			}
		}
		return go.activeInHierarchy;
	}

	/// <summary>
	/// run steps the game with a fixed delta rather than the wall clock. run(1) takes about 30
	/// steps of 1/30 s; the float sum can add one more. It stops early once PlayerLoop.quit is set.
	/// </summary>
	public void run(float seconds, float deltaTime = 1f / 30f)
	{
		for (float t = 0; t < seconds && !PlayerLoop.quit; t += deltaTime)
		{
			PlayerLoop.step(deltaTime);
		}
	}

	public bool press(string name)
	{
		(GameObject button, Action click) target = _buttons.FirstOrDefault(b => b.button.name == name && tappable(b.button));
		if (target.button == null)
		{
			Console.WriteLine("no button " + name + " can be tapped now");
			return false;
		}
		// An exception from the script's click handler is logged rather than thrown. press still
		// returns true, because the button was tapped.
		try
		{
			target.click();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
		return true;
	}

	/// <summary>
	/// The screen pixel of a board cell, column x from the left, row y from the bottom.
	/// </summary>
	public Vector3 cell(int x, int y)
	{
		// The index x + y * nbCells reads the Pieces in the order PlayerLoop.gameObjects holds
		// them. For example, if nbCells were 6, cell(2, 1) would take the ninth Piece found, at
		// index 8. The piece's world position is then projected through the main camera.
		return _camera.WorldToScreenPoint(objects<Piece>()[x + y * BoardUtils.nbCells].transform.position);
	}

	private static List<T> objects<T>() where T : Component
	{
		// This returns the T component of each game object, in PlayerLoop.gameObjects order, and
		// skips objects that have none.
		return PlayerLoop.gameObjects.Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
	}

	public string show()
	{
		StringBuilder screen = new StringBuilder();
		List<Piece> pieces = objects<Piece>();
		List<Help> helps = objects<Help>();
		int n = BoardUtils.nbCells;
		// The board is printed only while some piece or help is active. Otherwise show goes
		// straight to the widget lines.
		if (pieces.Concat<Component>(helps).Any(c => c.gameObject.activeSelf))
		{
			// The header gives each column's screen x, taken from row 0. Each row then starts with
			// its screen y, taken from column 0.
			screen.Append("board   x:");
			for (int x = 0; x < n; x++)
			{
				screen.Append(((int)cell(x, 0).x).ToString().PadRight(22));
			}
			screen.AppendLine();
			// Rows are printed from y = n - 1 down to 0, so the bottom row of the board comes
			// last, as on screen.
			for (int y = n - 1; y >= 0; y--)
			{
				screen.Append(("y:" + (int)cell(0, y).y).PadRight(10));
				for (int x = 0; x < n; x++)
				{
					GameObject piece = pieces[x + y * n].gameObject;
					GameObject help = helps[x + y * n].gameObject;
					// A cell reads "." for an inactive piece, or else the piece's Animator state.
					// An active help adds its own state in brackets, for example "idle[hint]".
					// Each cell is padded to 22 characters.
					string text = piece.activeSelf ? piece.GetComponent<Animator>().state : ".";
					text += help.activeSelf ? "[" + help.GetComponent<Animator>().state + "]" : string.Empty;
					screen.Append(text.PadRight(22));
				}
				screen.AppendLine();
			}
		}
		List<GameObject> shown = PlayerLoop.gameObjects.Where(go => go.GetComponent("UIWidget") != null && visible(go)).ToList();
		// "(fading)" marks a widget whose alpha is above 0 but below 1. When a widget has no
		// TweenAlpha, the ?. gives null, the comparison is false and nothing is added.
		screen.AppendLine("shown: " + string.Join(", ", shown.Select(go => go.name + (go.GetComponent<TweenAlpha>()?.value < 1f ? " (fading)" : string.Empty))));
		List<UILabel> labels = objects<UILabel>().Where(l => visible(l.gameObject)).ToList();
		// Visible labels with text are printed one per line. Visible labels with empty text are
		// only named, on the line after.
		foreach (UILabel label in labels.Where(l => l.text.Length > 0))
		{
			screen.AppendLine("  " + label.gameObject.name + ": " + label.text);
		}
		screen.AppendLine("  (no text) " + string.Join(", ", labels.Where(l => l.text.Length == 0).Select(l => l.gameObject.name)));
		IEnumerable<GameObject> sprites = PlayerLoop.gameObjects.Where(go => (go.GetComponent<UISprite>() != null || go.GetComponent<UI2DSprite>() != null) && visible(go));
		screen.AppendLine("sprites: " + string.Join(", ", sprites.Select(go => go.name)));
		foreach (UIToggle toggle in objects<UIToggle>().Where(t => visible(t.gameObject)))
		{
			screen.AppendLine("toggle " + toggle.gameObject.name + ": " + (toggle.value ? "on" : "off"));
		}
		// The banner is null until some script calls CreateAdBanner. The singleton is renewed with
		// each loaded scene, so a banner from an earlier scene is not reported.
		GoogleMobileAdBanner banner = Singleton<AndroidAdMobController>.instance.banner;
		screen.AppendLine("banner: " + (banner == null ? "none" : banner.IsVisible ? "shown" : "hidden"));
		// Distinct lists a name once even when two tappable buttons share it, as the two
		// backMainMenu buttons can.
		screen.AppendLine("buttons: " + string.Join(", ", _buttons.Where(b => tappable(b.button)).Select(b => b.button.name).Distinct()));
		return screen.ToString();
	}
}
