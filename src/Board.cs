/*
 * Runs a grid puzzle with two game types, FillOne and Eat. Start builds one Piece and one Help
 * sprite per cell, and an outside caller drives each frame through doUpdate, which advances the
 * state machine in updateGame and then pushes _pieceInfosList into the sprites. A round goes from
 * restart through black-screen fades and Get Ready/Go countdowns to Playing, where clicks are
 * mapped to grid cells and judged by updateFillOne or updateEat; each won board leads to a new one
 * through _boardwinTimer. When the chrono ends or the player gives up, endGameCommon handles
 * trophy and score submission, and the boards kept by the BoardRecorder are shown again in a
 * smaller score view browsed with nextBoardLeft and nextBoardRight.
 */
using UnityEngine;
using System.Collections.Generic;

public class Board : MonoBehaviour
{


		public Camera cam;
		public Piece pieceModel;
		public Help helpModel;
		public InputManager2 _inputManager;
		public Chrono chrono;
		public SoundManager _soundManager;
		public Score score;
		public MenuManager menuManager;
		public AdviceManager _advice;
		public AdsManager _adsManager;
		public ScoreMenuManager scoreMenu;
		public PlayManager playManager;
		public UILabel debugLabel;
		

		/// <summary>
		/// Count of boards started in the current game, which is also the 1-based number of the
		/// board in play and the recorder index it writes to; when a game ends it is set to the
		/// recorder's record count.
		/// </summary>
		private int _nbBoard;
		/// <summary>
		/// 1-based number of the recorded board shown in the score view, kept between 1 and
		/// _nbBoard by the arrow methods.
		/// </summary>
		private int _curBoard;
		private int _curNbError;
		/// <summary>
		/// Bottom-left corner of the play grid in world units, set by translateBoard; cell
		/// positions and click mapping both start from it.
		/// </summary>
		private Vector2 _conerPos;
		private float _caseSize;
		private float _caseHalfSize;
		/// <summary>
		/// Corner, cell size and half size of the half-size score grid, used in place of the three
		/// fields above when the score view is shown.
		/// </summary>
		private Vector2 _conerPosScore;
		private float _caseSizeScore;
		private float _caseHalfSizeScore;
		/// <summary>
		/// Errors made on the current FillOne board; it multiplies the cumulative penalty and
		/// returns to zero with each new board.
		/// </summary>
		private int _nbPenaltyRound;
		/// <summary>
		/// These four lists are parallel, with one entry per cell, as built by createPieces;
		/// methods reach entries through BoardUtils.getArrayCoord.
		/// </summary>
		private List<Piece> _pieceList;
		private List<PieceInfos> _pieceInfosList;
		private List<EnnemyInfos> _ennemyInfosList;
		private List<Help> _helpList;
		/// <summary>
		/// Countdown in seconds while an error hint is shown; when it reaches zero the hints are
		/// cleared.
		/// </summary>
		private float _errorImageTimer;
		/// <summary>
		/// Countdown in seconds after a board is won; while positive, clicks are ignored, and at
		/// zero the next board is generated.
		/// </summary>
		private float _boardwinTimer;
		/// <summary>
		/// Gap on each side between the unit-sized board area and the grid.
		/// </summary>
		private float _margin = 0.018f;
		private Difficulty _difficulty;
		private GameType _gameType;
		private IntVector2 _curSelection;
		/// <summary>
		/// Cells the selected Eat piece may reach; a click on a cell outside this list counts as an
		/// invalid move.
		/// </summary>
		private List<IntVector2> _curMoves; // case marker only 
		private BoardRecorder _boardRecorder;
		/// <summary>
		/// When true, boards are replayed from the recorder and the previous round's results are
		/// shown beside the new ones; scores are then not submitted.
		/// </summary>
		private bool _sameLevelsMode;
		/// <summary>
		/// Single countdown shared by the timed states; states that read it set it when they are
		/// entered.
		/// </summary>
		private float _stateTimer;

		private bool _useMoveHelp;
		/// <summary>
		/// Score of the previous round, kept before score.init resets it so the score view can show
		/// it in same-levels mode.
		/// </summary>
		private int _lastRoundScore;

		private BoardState _state = BoardState.Menu;

		//UnityEngine functions
		/////////////////////////////////


		void Awake()
		{
			//moved in start because call syncronisation problem
		}

		/// <summary>
		/// Order matters here: initVars sets the cell size and translateBoard the grid corner, and
		/// createPieces needs both to place each sprite.
		/// </summary>
		void Start()
		{
			initVars();
			translateBoard();
			createPieces();
			score.init();
			_state = BoardState.Menu;
			
		}
		

		/// <summary>
		/// Called from outside each frame instead of Update; the state machine runs first so the
		/// sprites show any change made in this frame.
		/// </summary>
		public void doUpdate() 
		{
			updateGame();
			updateSprites();
		}
		
		/// <summary>
		/// Only stops the current round and raises the black screen; reinitGame itself runs once
		/// updateGame sees the screen open in WaitBSPopBegin.
		/// </summary>
		public void restart()
		{
			clean();
			_state = BoardState.WaitBSPopBegin;
			menuManager.blackScreenPop();
			_adsManager.showBanner(false);
		}




		////////////////////////////
		// Game Management
		//////////////////////////






		private void reinitGame()
		{
			// Rebuilds the game while the black screen hides the board, so pieces can be moved
			// back from the score layout unseen.
			debugLabel.text = string.Empty;
			
			playManager.loadScores();
			menuManager.closePopups();

			placePieceModeNormal();

			//could be usefull in the future to keep previous record
			if (!_sameLevelsMode)
			{
				_boardRecorder.reinit();
			}
			else
			{
				// Keep the last score before score.init below resets it, and move this round's
				// results into the prev fields so the same boards can be replayed.
				_lastRoundScore = score.getScore();
				_boardRecorder.setInfosToPrevPlayer();
			}

			// Zeroing first means generateBoard records nothing and builds board 1.
			_nbBoard = 0;
			clean();
			
			_curSelection = null;
			clearHelp();

			generateBoard();
			_boardwinTimer = 0;
			_errorImageTimer = 0;


			// The chrono is started but frozen at once, so no time runs during the fade and Get
			// Ready; the Go state unfreezes it.
			chrono.setTotalTime(_gameType,_difficulty);
			chrono.startTimer();
			chrono.freezeTime();


			score.init();

			//update advices
			_advice.init(_gameType);
			_advice.showMainAdvice();
		}

		private void clean()
		{
			// Shared teardown for restart, give up and the return to menu: stops the timer and
			// sounds and closes the countdown popups.
			chrono.stop();
			menuManager.getReady_close();
			menuManager.go_close();
			_soundManager.stopSounds();
		}
		
		
		
		///engine state methods
		//////
		
		public void setStateMenu()
		{
			_state = BoardState.Menu;
		}

		public void setStateWaitBSPopMain()
		{
			// The return to the main menu then waits in WaitBSPopMain until the give-up popup is
			// closed and the black screen is open.
			menuManager.giveUp_Close();
			menuManager.blackScreenPop();
			_adsManager.showBanner(false);
			_state = BoardState.WaitBSPopMain;
		}

		public void setStateGiveUp()
		{
			// Giving up skips the TimeOver popup and its wait and goes straight to the end-of-game
			// handling.
			clean();
			menuManager.giveUp_Close();
			_soundManager.playClockEnd();
			endGameCommon();
		}

		private bool isPlayerHaveCheat()
		{
			// A gap above 15.0 from chrono.getDateDifference counts as cheating; the value is also
			// written to the log and to debugLabel on each call.
			float diff = chrono.getDateDifference();
			Debug.Log("diff : " +diff);
			debugLabel.text = " diff " +diff;
			if (diff > 15.0f)
				return true;
			else 
				return false;
			
		}

		private void endGameCommon()
		{
			// The gold-trophy achievement is recorded only for a player not flagged by
			// isPlayerHaveCheat.
			scoreMenu.setScore(score.getScore());
			scoreMenu.setTrophy(score.getTrophyNum());

			//can't achieve gold trophi if is a cheater
			if (!isPlayerHaveCheat() && score.isHasGoldTrophy())
					playManager.recAchievementTrophy();

			// The new-score popup needs submission to be allowed and a known best score (-1 means
			// none) below this score. Example: best 300, score 350, connected and not in
			// same-levels mode shows the popup; if the cheat check fires, the cheater popup shows
			// instead and nothing is submitted. Without a popup the score view opens directly
			// through WaitBSPopTO.
			bool doShowNewScorePopup = false;
			if (canSubmitScore())
			{
				int bestScore = playManager.getBestScore();
				if (bestScore != -1 && bestScore < score.getScore())
					doShowNewScorePopup = true;

				if (!isPlayerHaveCheat())
					playManager.submitScore();
			}

			if (doShowNewScorePopup)
			{
				if (isPlayerHaveCheat())
					setStateTimeOverCheaterPreWait();
				else
					setStateTimeOverNewScorePreWait();
			}
			else
			{
				_state = BoardState.WaitBSPopTO;
				menuManager.blackScreenPop();
			}
		}

		private void setStateTimeOver()
		{
			// Entered from updateFillOne or updateEat when the chrono ends; updateGame waits for
			// the popup to be open, holds it 2 seconds, then calls endGameCommon.
			_state = BoardState.TimeOver;
			menuManager.timeOver_open();
			chrono.stop();
			clearHelp();
			_soundManager.playClockEnd();
		}
		
		private void setStateTimeOverNewScorePreWait()
		{
			// Both pre-wait states hold 1 second after closing the time-over popup, then open
			// their own popup and wait in TimeOverLastPopup.
			_state = BoardState.TimeOverNewScorePreWait;
			_stateTimer = 1.0f;
			menuManager.timeOver_close();
			menuManager.giveUp_Close();
		}

		private void setStateTimeOverCheaterPreWait()
		{
			_state = BoardState.TimeOverCheater;
			_stateTimer = 1.0f;
			menuManager.timeOver_close();
			menuManager.giveUp_Close();
		}
		
		//////// GETTER
		public void setDifficulty(Difficulty difficulty)
		{
			_difficulty = difficulty;
		}
		
		public void setGameType(GameType gametype)
		{
			_gameType = gametype;
		}
		
		public Difficulty getDifficulty()
		{
			return _difficulty;
		}
		
		public GameType getGameType()
		{
			return _gameType;
		}
		
		public string getGameName()
		{
			// Any game type other than FillOne gets the Eat title.
			if (_gameType == GameType.FillOne)
				return Localization.Get("title_FillOne");
			else
				return Localization.Get("title_Eat");
		}
		
		public string getDifficultyText()
		{
			// Any difficulty other than easy and medium gets the Advanced text.
			if (_difficulty == Difficulty.easy)
				return Localization.Get("Easy");
			else if (_difficulty == Difficulty.medium)
				return Localization.Get("Medium");
			else
				return Localization.Get("Advanced");
		}

		public void useMoveHelp(bool enable)
		{
			_useMoveHelp = enable;
		}

		public void nextBoardLeft()
		{
			// Clamped to 1, so with a single record the view stays on board 1.
			_curBoard--;
			if (_curBoard < 1)
				_curBoard = 1;

			updateScoreBoard();
		}

		public void nextBoardRight()
		{
			// Clamped to _nbBoard, which at game end equals the number of records.
			_curBoard++;
			if (_curBoard > _nbBoard)
				_curBoard = _nbBoard;

			updateScoreBoard();
		}

		public void setSameLevelsMode(bool enable)
		{
			_sameLevelsMode = enable;
		}

		private bool canSubmitScore()
		{
			// Same-levels rounds replay known boards, so their scores are never submitted.
			if (_sameLevelsMode)
				return false;

			if (!score.canSubmit())
				return false;

			//can't submit if no connection
			if (!playManager.isConnected())
				return false;

			return true;
		}

		private void updateScoreBoard()
		{
			
			// An arrow is enabled only when a board exists on that side: board 1 of 3 gives
			// (false, true), board 3 of 3 gives (true, false).
			bool nonFirst = _curBoard > 1;
			bool nonLast = _curBoard < _nbBoard;
			scoreMenu.updateArrows(nonFirst, nonLast);

			clearHelp();
			
			float time = 0;
			bool succeed = false;
			int points = 0;
			// Loads the chosen board's recorded layout into the live piece list, so the sprites
			// show it in the score view; the live board state is overwritten.
			_boardRecorder.getPieceInfos(_pieceInfosList,_curBoard);
			time = _boardRecorder.getTime(_curBoard);
			_curNbError = _boardRecorder.getNbErrors(_curBoard);
			succeed = _boardRecorder.getSucceed(_curBoard);
			points = _boardRecorder.getPoints(_curBoard);
			
			scoreMenu.setTimeOverMenuInfos(_curBoard,_nbBoard,time,_curNbError,points, succeed);

			// In same-levels mode the previous round's figures for the same board are shown beside
			// the current ones.
			if (_sameLevelsMode)
			{
				time = _boardRecorder.getPrevTime(_curBoard);
				_curNbError = _boardRecorder.getPrevNbErrors(_curBoard);
				succeed = _boardRecorder.getPrevSucceed(_curBoard);
				points = _boardRecorder.getPrevPoints(_curBoard);
				scoreMenu.setTimeOverMenuInfosPrev(time,_curNbError,points, _lastRoundScore, succeed);
			}
			else
			{
				scoreMenu.hidePrevValidationIcon();
			}

			
			// Eat highlights the white piece of the recorded board; FillOne rebuilds the enemy map
			// for that layout and shows its board-win hint.
			if (_gameType == GameType.Eat)
			{
				_curSelection = GenEat.getWhitePiecePos(_pieceInfosList);
				int id = BoardUtils.getArrayCoord(_curSelection);
				_helpList[id].setNewType(HelpType.help);
			}
			else if (_gameType == GameType.FillOne)
			{
				EnnemyGenerator.recompute(_ennemyInfosList,_pieceInfosList,PieceColor.black);
				EnnemyGenerator.showBoardWin(_ennemyInfosList, _pieceInfosList, _helpList);
			}
		}











		///////////
		// INIT before start
		/////////////








		private void initVars()
		{
			float nb = BoardUtils.nbCells;
			_boardRecorder = new BoardRecorder();
			_curMoves = new List<IntVector2>();
			 // Equals (1 - 2*margin)/nb, so the cells share the width left after both margins: 1 -
			 // 0.036 = 0.964 units split into nbCells cells. Score cells are half that size.
			 _caseSize = 1.0f/(nb) - (_margin/nb * 2.0f);
			_caseHalfSize = _caseSize * 0.5f;

			_caseSizeScore = _caseSize * 0.5f;
			_caseHalfSizeScore = _caseSizeScore * 0.5f;
		}

		private void createPieces()
		{
			_pieceList = new List<Piece>();
			_pieceInfosList = new List<PieceInfos>();
			_ennemyInfosList = new List<EnnemyInfos>();
			_helpList = new List<Help>();

			IntVector2 coords = new IntVector2();

			// Rows j outer, columns i inner; each cell adds one Piece, Help, PieceInfos and
			// EnnemyInfos, so the four lists stay the same length.
			for (int j = 0 ; j < BoardUtils.nbCells ; j++)
			{
				for (int i = 0 ; i < BoardUtils.nbCells ; i++)
				{
					coords.x = i;
					coords.y = j;
					// Each sprite starts at its cell in the play grid, using the corner and cell
					// size set earlier in Start.
					Piece p = (Piece)Instantiate (pieceModel, getCell3DPos(coords), Quaternion.identity);
					Help h = (Help)Instantiate (helpModel, getCell3DPos(coords), Quaternion.identity);
					_helpList.Add(h);
					_pieceList.Add(p);
					_pieceInfosList.Add(new PieceInfos());
					_ennemyInfosList.Add(new EnnemyInfos());
				}
			}
		}




		/////////////////////////////
		// board generation methods
		///////////////////////////




		private void generateBoardFillOne()
		{
			// Easy and medium raise only the minimum obstacle count passed to GenFillOne.generate;
			// the maximum stays 5.
			int minObstacle = 1;
			int maxObstacle = 5;
			if (_difficulty == Difficulty.easy)
			{
				minObstacle = 7;
			}
			else if (_difficulty == Difficulty.medium)
			{
				minObstacle = 4;
			}
			
			GenFillOne.generate(_ennemyInfosList,_pieceInfosList,minObstacle,maxObstacle);
		}

		private void addInfosToRecorder(bool success)
		{
			//add infos at the end of the round
			float time = chrono.getTimeElapsedFromMarker();
			// Time since the chrono's marker, which generateBoard sets at each board start; the
			// record is chosen by _nbBoard, which is 1-based.
			_boardRecorder.addInfos(_nbBoard,time,_curNbError,score.getScore(),success);
		}

		private void generateBoardPost()
		{
			//rewrite ennemyInfoList in function of PieceInfosList
			if (_gameType == GameType.FillOne)
			{
				// A board reloaded from the recorder only holds piece infos, so the enemy map, and
				// in Eat the white piece and its moves, are rebuilt here.
				EnnemyGenerator.recompute(_ennemyInfosList,_pieceInfosList,PieceColor.black);
			}
			else if (_gameType == GameType.Eat)
			{
				EnnemyGenerator.recompute(_ennemyInfosList,_pieceInfosList,PieceColor.black);
				_curSelection = GenEat.getWhitePiecePos(_pieceInfosList);
				computeMoves();
			}
		}

		private void generateBoard()
		{

			// The board just finished is recorded as a success before moving on; at game start
			// _nbBoard is 0, so nothing is written. A board lost to time out is recorded as failed
			// in WaitBSPopTO instead.
			if (!_boardRecorder.isEmpty() && _nbBoard > 0)
			{
				addInfosToRecorder(true);
			}
			_nbBoard++;
			_curNbError = 0;
			_nbPenaltyRound = 0;



			// Example: a same-levels round after a 4-board game replays boards 1 to 4 from the
			// recorder; board 5 onward is generated and appended as in a normal game.
			if (_sameLevelsMode && _nbBoard <= _boardRecorder.getNbRecords())
			{
				//get board back
				_boardRecorder.getPieceInfos(_pieceInfosList,_nbBoard);
				generateBoardPost();
			}
			else
			{
				if (_gameType == GameType.FillOne)
				{
					generateBoardFillOne();
				}
				else if (_gameType == GameType.Eat)
				{
					//variables are generated in _pieceInfosList and _ennemyInfosList
					generateBoardEat();
				}
				// New layouts are appended, so record n holds board n.
				_boardRecorder.add(_pieceInfosList);
			}

			_advice.updateInfos(_difficulty, _nbBoard);
			
			//restet count down
			chrono.setMarker();
		}

		private void translateBoard()
		{
			// set border simulation : translate the board
			float screenx = Screen.width;
			float screeny = Screen.height;
			// Example for a 1080×1920 screen: rate 0.5625, 1/rate 1.778, (1.778 - 1) * 0.5 =
			// 0.389, minus 0.125 gives a board y of 0.264; the grid corner is then (-0.482,
			// -0.218).
			float rate = screenx/screeny;
			float trans = 1.0f/rate;
			trans = (trans - 1.0f) * 0.5f;
			trans = trans - 0.125f;
			Vector3 tempPos = transform.position;
			tempPos.y = trans;
			transform.position = tempPos;
			_conerPos = new Vector2 (-0.5f + _margin, -0.5f + trans + _margin);
			
			//compute corner lettf
			trans = 1.0f/rate;
			trans= trans * 0.5f;
			// With the same screen: 1.778 * 0.5 = 0.889, so the score corner y is 0.889 - 0.17 -
			// 0.5 + 0.009 = 0.228 and x is -0.441.
			_conerPosScore = new Vector2 (-0.45f + _margin*0.5f, trans-0.17f-0.5f + _margin*0.5f);
		}



		/// update methods
		/////////////


		private void updateSprites()
		{
			// Copies each cell's infos into its Piece every frame, so changes made anywhere to
			// _pieceInfosList show on the next doUpdate.
			int nbcase2 = BoardUtils.nbCells * BoardUtils.nbCells;
			for (int i = 0 ; i < nbcase2 ; i++)
			{
				_pieceList[i].setNewInfos(_pieceInfosList[i]);
				_pieceList[i].updateSprite();
				_helpList[i].updateSprite();
			}
		}
		
		private IntVector2 getClickedPiecePos()
		{
			// Converts the mouse to world space, offsets it from the grid corner and scales by
			// cells per grid width; FloorToInt makes a click just left of or below the grid give
			// -1, not 0, so callers can reject it with isCellOnBound.
			IntVector2 res = new IntVector2(0,0);
			Vector3 cpos = cam.ScreenToWorldPoint(Input.mousePosition);
			cpos.x = cpos.x - _conerPos.x;
			cpos.y = cpos.y - _conerPos.y;
			
			float boardSize = 1.0f - (_margin*2.0f);
			res.x = Mathf.FloorToInt(cpos.x/boardSize * BoardUtils.nbCells);
			res.y = Mathf.FloorToInt(cpos.y/boardSize * BoardUtils.nbCells);
			return res;
		}
		

		private void clearHelp()
		{
			// Resets every help sprite; callers redraw the hints they still want afterwards.
			int nbCell2 = BoardUtils.nbCells * BoardUtils.nbCells;
			for (int i = 0; i < nbCell2; i++)
				_helpList[i].setNewType(HelpType.empty);
		}

		private void updateHelpers (float deltaTime)
		{
			if (_errorImageTimer > 0.0f)
			{
				// When the error hint expires, Eat redraws the selection and move hints that
				// clearHelp removed.
				_errorImageTimer = _errorImageTimer - deltaTime;
				if (_errorImageTimer <= 0.0f)
				{
					_errorImageTimer = 0;
					clearHelp();
					
					if (_gameType == GameType.Eat)
					{
						computeMoves();
					}
				}
			}

			if (_boardwinTimer > 0.0f)
			{
				// While this counts down, updateEat returns early and updateFillOne ignores
				// clicks, so the won board cannot change.
				_boardwinTimer = _boardwinTimer - deltaTime;
				if (_boardwinTimer <= 0.0f)
				{
					clearHelp();
					_boardwinTimer = 0;
					// Unfreezing first gives back the time held at the win, so the finished board's
					// record and the next board's marker, both taken in generateBoard, leave out the
					// transition.
					chrono.unfreezeTime();
					generateBoard();
				}
			}
		}


		private void updateMenu()
		{
			// Escape acts only on the innermost open menu: help pages first, then the game-type
			// pages, then settings, and it quits only from the main menu.
			if (menuManager.isEat_help_open())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.eat_help_close();
			}
			else if (menuManager.isFillOne_help_open())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.fillOne_help_close();
			}
			else if (menuManager.isFillOne_open() && menuManager.isFillOne_help_closed())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.fillOne_close();
			}
			else if (menuManager.isEat_open() && menuManager.isEat_help_closed())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.eat_close();
			}
			else if (menuManager.isParameters_open())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.parameters_close();
			}
			else if (menuManager.isInMainMenu())
			{
				if (Input.GetKey(KeyCode.Escape))
					menuManager.quit();
			}
		}



		
		private void updateGame()
		{
			
			if (_state == BoardState.Menu)
			{
				updateMenu();
				return;
			}
			
			// Game start chain: WaitBSPopBegin, then WaitBSStayBegin for 0.4 s, WaitBSDropBegin,
			// GetReady for 1.3 s, Go for 1 s, then Playing.
			if (_state == BoardState.GetReady)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					_stateTimer = 1.0f;
					_state = BoardState.Go;
					menuManager.getReady_close();
					menuManager.go_open();
				}
				return;
			}
			
			if (_state == BoardState.Go)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					_stateTimer = 0;
					_state = BoardState.Playing;
					menuManager.go_close();
					// Time and the board marker restart together, so the first board's recorded
					// time starts at Go.
					chrono.unfreezeTime();
					chrono.setMarker();
				}
				return;
			}

			
			if (_state == BoardState.WaitBSPopBegin)
			{
				if (menuManager.isblackScreen_open())
				{
					// reinitGame runs while the screen is black, so the board can be rebuilt and
					// repositioned unseen.
					reinitGame();
					_stateTimer = 0.4f;
					_state = BoardState.WaitBSStayBegin;
					menuManager.closeAllGameBeginWindows();
					scoreMenu.score_Close();
					menuManager.showHud(true);
				}
				return;
			}
			
			if (_state == BoardState.WaitBSStayBegin)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					_stateTimer = 0;
					_state = BoardState.WaitBSDropBegin;
					menuManager.blackScreenDrop();
					_soundManager.playGameBegin();
				}
				return;
			}
			
			if (_state == BoardState.WaitBSDropBegin)
			{
				if (menuManager.isblackScreen_closed())
				{
					menuManager.getReady_open();
					_stateTimer = 1.3f;
					_state = BoardState.GetReady;
				}
				return;
			}
			
			if (_state == BoardState.WaitBSPopMain)
			{
				// Menu return chain: WaitBSPopMain, then WaitBSStayMain for 0.4 s, then Menu,
				// which also switches same-levels mode off.
				if (menuManager.isGiveUpClosed() && menuManager.isblackScreen_open())
				{
					clean();
					_state = BoardState.WaitBSStayMain;
					_stateTimer = 0.4f;
					menuManager.showHud(false);
				}
				return;
			}
			if (_state == BoardState.WaitBSStayMain)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					_stateTimer = 0;
					_state = BoardState.Menu;
					menuManager.blackScreenDrop();
					scoreMenu.score_Close();
					menuManager.main_open();
					_sameLevelsMode = false;
				}
				return;
			}



			// End chain: TimeOver waits for its popup, TimeOverStay holds 2 s, then endGameCommon
			// leads either through a 1 s pre-wait and a popup, or straight to WaitBSPopTO.
			if (_state == BoardState.TimeOver)
			{
				if (menuManager.isTimeOver_open())
				{
					_state = BoardState.TimeOverStay;
					_stateTimer = 2.0f;
				}
				return;
			}

			if (_state == BoardState.TimeOverStay)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					_stateTimer = 0;
					endGameCommon();
				}
				return;
			}

			if (_state == BoardState.TimeOverNewScorePreWait)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0.0f)
				{
					_state = BoardState.TimeOverLastPopup;
					menuManager.newScore_open();
				}
				return;
			}
			
			if (_state == BoardState.TimeOverCheater)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0.0f)
				{
					_state = BoardState.TimeOverLastPopup;
					menuManager.cheater_open();
				}
				return;
			}

			if (_state == BoardState.TimeOverLastPopup)
			{
				// Both popups must be closed, so whichever was opened blocks until it is
				// dismissed.
				if (menuManager.isNewScore_closed() && menuManager.isCheater_closed())
				{
					_stateTimer = 0.0f;
					_state = BoardState.WaitBSPopTO;
					menuManager.blackScreenPop();
				}

				return;
			}
			
			if (_state == BoardState.WaitBSPopTO)
			{
				
				if (menuManager.isblackScreen_open())
				{
					// The board in progress is recorded as failed here; _nbBoard then takes the
					// record count, which in same-levels mode includes earlier-round boards not
					// reached, and the view opens on the last board played.
					scoreMenu.setEnableTimeOverPrevInfos(_sameLevelsMode);
					scoreMenu.score_Open();
					menuManager.timeOver_close();
					_state = BoardState.WaitBSStayTO;
					_stateTimer = 0.4f;
					placePieceModeScore();
					_curBoard = _nbBoard;

					addInfosToRecorder(false);

					_nbBoard = _boardRecorder.getNbRecords();
					updateScoreBoard();
				}
				return;
			}
			
			if (_state == BoardState.WaitBSStayTO)
			{
				_stateTimer -= Time.deltaTime;
				if (_stateTimer <= 0)
				{
					menuManager.blackScreenDrop();
					_state = BoardState.GameOver;
					_adsManager.showBanner(true);
				}
				return;
			}
			
			if (_state == BoardState.GameOver)
			{
				// Escape first closes the same-levels warning if it is open; otherwise it returns
				// to the main menu.
				if (Input.GetKey(KeyCode.Escape))
				{
					if (scoreMenu.isSameLevelWarn_closed())
						setStateWaitBSPopMain();
					else if (scoreMenu.isSameLevelWarn_open())
						scoreMenu.sameLevelWarn_close();
				}
				return;
			}


			////////////////////////////////////////
			// if (_state == BoardState.Playing) then:


			updateHelpers(Time.deltaTime);

			//handle menu 
			if (Input.GetKey(KeyCode.Escape))
			{
				if (menuManager.isGiveUpClosed())
					menuManager.giveUp_Open();
				else if (menuManager.isGiveUpOpen())
					menuManager.giveUp_Close();
			}

			// Only Playing reaches this point, since each other state returns above; helpers ran
			// first, so an expired timer clears hints or starts the next board before this frame's
			// click is judged.
			if (_gameType == GameType.FillOne)
			{
				updateFillOne();
			}
			else if (_gameType == GameType.Eat)
			{
				updateEat();
			}
		}

		////////
		// postion methods
		///////

		
		private Vector3 getCell3DPos(IntVector2 gridPos)
		{
			Vector3 pos = new Vector3 (0.0f,0.0f,0.0f);
			// Cell centre is corner + size * index + half size, so cell (0,0) is centred half a
			// cell from the corner.
			pos.x = _conerPos.x + (_caseSize * gridPos.x) + _caseHalfSize;
			pos.y = _conerPos.y + (_caseSize * gridPos.y) + _caseHalfSize;
			return pos;
		}

		private Vector3 getCell3DPosScore(IntVector2 gridPos)
		{
			// Same formula as getCell3DPos, on the half-size score grid.
			Vector3 pos = new Vector3 (0.0f,0.0f,0.0f);
			pos.x = _conerPosScore.x + (_caseSizeScore * gridPos.x) + _caseHalfSizeScore;
			pos.y = _conerPosScore.y + (_caseSizeScore * gridPos.y) + _caseHalfSizeScore;
			return pos;
		}


		private void placePieceModeScore()
		{
			// Moves each sprite to the score grid and shrinks the board object to half scale over
			// the score area; placePieceModeNormal undoes both, and reinitGame calls it at each
			// game start.
			int nbcase = BoardUtils.nbCells;
			IntVector2 coords = new IntVector2();
			float sizePiece = _caseSizeScore * 8;
			Vector3 newPieceSize = new Vector3 (sizePiece,sizePiece,1.0f);
			
			//set position
			for (int j = 0 ; j < nbcase ; j++)
			{
				for (int i = 0 ; i < nbcase ; i++)
				{
					coords.x = i;
					coords.y = j;
					Vector3 pos = getCell3DPosScore(coords);

					_pieceList[BoardUtils.getArrayCoord(coords)].transform.position = pos;
					_pieceList[BoardUtils.getArrayCoord(coords)].transform.localScale = newPieceSize;

					_helpList[BoardUtils.getArrayCoord(coords)].transform.position = pos;
					_helpList[BoardUtils.getArrayCoord(coords)].transform.localScale = newPieceSize;

				}
				
			}
			
			float scaleFactor = 0.5f;
			gameObject.transform.localScale = new Vector3 (scaleFactor,scaleFactor,scaleFactor);
			Vector3 newPos = new Vector3();
			// The board object's centre is its corner plus half its size; at scale 0.5 that is the
			// corner plus 0.25, less the scaled margin.
			newPos.x = _conerPosScore.x + scaleFactor*0.5f - _margin*0.5f;
			newPos.y = _conerPosScore.y + scaleFactor*0.5f - _margin*0.5f;
			
			
			gameObject.transform.position = newPos;

			
		}
		
		private void placePieceModeNormal()
		{
			int nbcase = BoardUtils.nbCells;
			IntVector2 coords = new IntVector2();
			Vector3 newPieceSize = new Vector3 (1.0f,1.0f,1.0f);
			
			//set position
			for (int j = 0 ; j < nbcase ; j++)
			{
				for (int i = 0 ; i < nbcase ; i++)
				{
					coords.x = i;
					coords.y = j;
					Vector3 pos = getCell3DPos(coords);

					_pieceList[BoardUtils.getArrayCoord(coords)].transform.position = pos;
					_pieceList[BoardUtils.getArrayCoord(coords)].transform.localScale = newPieceSize;

					_helpList[BoardUtils.getArrayCoord(coords)].transform.position = pos;
					_helpList[BoardUtils.getArrayCoord(coords)].transform.localScale = newPieceSize;
				}
				
			}
			
			gameObject.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
			Vector3 newPos = new Vector3();
			// Centre of the unit board: the corner plus 0.5, less the margin, so the board edge
			// lies one margin outside the grid.
			newPos.x = _conerPos.x + 0.5f - _margin;
			newPos.y = _conerPos.y + 0.5f - _margin;

			gameObject.transform.position = newPos;
		}
		
		
		
		////////
		//FILL ONE game mode
		/////////
		
		
		private void updateFillOne()
		{
			// Time over is checked only while the give-up popup is closed, so the game does not
			// end behind that popup.
			if (chrono.isFinish() && menuManager.isGiveUpClosed())
			{
				setStateTimeOver();
				return;
			}

			// Clicks count only on an empty in-bounds cell; clicks during the win pause or with
			// the give-up popup open are ignored.
			if (_inputManager.isMouseLeftButtonDownJust() && _boardwinTimer <= 0 && menuManager.isGiveUpClosed())
			{
				IntVector2 pos = getClickedPiecePos();
				
				//check if click inside game board
				if (BoardUtils.isCellOnBound(pos) && BoardUtils.isPieceEmpty(pos,_pieceInfosList))
				{
					// A cell not flagged as enemy is the winning cell: the board is won at once,
					// scored, and the chrono frozen until the next board.
					if (!EnnemyGenerator.isEnnemy(pos,_ennemyInfosList))
					{
						//good selection - black become white
						clearHelp();
						EnnemyGenerator.showBoardWin(_ennemyInfosList,_pieceInfosList,_helpList);
						
						
						_boardwinTimer = 1.0f; //time before regenerate
						_errorImageTimer = 0;
						
						//stop timeout count
						chrono.freezeTime();
						
						score.addScore(_gameType, _difficulty);

						
						_soundManager.playPut();
						_advice.bravo();
					}
					else
					{
						//bad selection - ennemy is selected - penalty
						clearHelp();
						EnnemyGenerator.showError(pos,_ennemyInfosList,_pieceInfosList,_helpList);
						
						// The penalty grows with errors on this board: the first costs nothing,
						// the second one cumulative penalty, the third two. With a cumulative
						// penalty of 10 that is 0, 10, 20.
						int penalty = score.getCumulativePenalty(_gameType, _difficulty);
						penalty = penalty * _nbPenaltyRound;
						_nbPenaltyRound++;

						score.addPenalty(_gameType, _difficulty, penalty);

						_soundManager.playError();
						_errorImageTimer = 1.0f; //time before remove
						_advice.showCantClickEnnemy();
						_curNbError++;
						
					}
				}
			}
		}
		
		
		
		////////
		//EAT game mode
		/////////
		
		private void computeMoves()
		{
			// Marks the selected cell first; then, if it holds a piece, stores its reachable cells
			// in _curMoves and shows them only when move help is on. An empty selection leaves
			// _curMoves as it was.
			_helpList[BoardUtils.getArrayCoord(_curSelection)].setNewType(HelpType.select);
			
			PieceInfos pi = BoardUtils.getPieceInfos(_curSelection,_pieceInfosList);
			if (pi.type == PieceType.empty)
			{
				Debug.Log("empty main piece");
				return;
			}
			
			//not need to compute _curSelection is alway in the list
			_curMoves = EnnemyGet.getEats(_curSelection,pi.type,_pieceInfosList,pi.color);
			
			
			//hint : moves
			if (_useMoveHelp)
				EnnemyGet.showMoves(_curMoves,_helpList);
		}
		
		private void generateBoardEat()
		{
			clearHelp();
			//variables are generated in _pieceInfosList and _ennemyInfosList
			_curSelection = GenEat.generate(_ennemyInfosList, _pieceInfosList,_difficulty,_nbBoard);
			computeMoves();
		}
		
		private void updateEat()
		{
			// During the win pause this returns before the time-over check as well as before
			// input.
			if (_boardwinTimer > 0)
				return;
			
			if (chrono.isFinish() && menuManager.isGiveUpClosed())
			{
				setStateTimeOver();
				return;
			}
			
			if (_inputManager.isMouseLeftButtonDownJust() && menuManager.isGiveUpClosed())
			{
				IntVector2 newPos = getClickedPiecePos();
				
				//check if click inside game board
				if (BoardUtils.isCellOnBound(newPos) && BoardUtils.isGridPosInList(newPos,_curMoves))
				{
					if (!EnnemyGenerator.isEnnemy(newPos,_ennemyInfosList)) // ! is a white piece
					{
						PieceInfos curSelectionInfos = BoardUtils.getPieceInfos(_curSelection,_pieceInfosList);
						PieceInfos newPosInfos = BoardUtils.getPieceInfos(newPos,_pieceInfosList);
						
						// Moving onto an empty cell scores nothing; taking a piece gives the small
						// score.
						if (newPosInfos.type == PieceType.empty)
						{
							//good move
							_soundManager.playPut();
						}
						else
						{
							//good selection - eat a black piece
							score.addScoreMini(_gameType, _difficulty);
							_soundManager.playEat();
						}
						
						//update pieces
						newPosInfos.type = curSelectionInfos.type;
						newPosInfos.color = curSelectionInfos.color;
						curSelectionInfos.type = PieceType.empty;
						
						
						//update cur moves
						clearHelp();
						_curMoves =  EnnemyGet.getEats(newPos,newPosInfos.type,_pieceInfosList,newPosInfos.color);
						_curSelection = newPos;
						//update helper for new moves
						computeMoves();
						
						
						// The enemy map is rebuilt after the move so it matches the new layout
						// before the win check.
						EnnemyGenerator.recompute(_ennemyInfosList,_pieceInfosList,PieceColor.black);
						
						//if there is no ennemy cell => player won
						_errorImageTimer = 0;
						_advice.clean();
						// Won when no black piece remains: the chrono is frozen, the full score
						// added, the white piece highlighted, and the next board starts after the
						// 1 second pause.
						if (BoardUtils.isBoardNoPiece(_pieceInfosList,PieceColor.black))
						{
							chrono.freezeTime();
							score.addScore(_gameType, _difficulty);
							_advice.bravo();
							clearHelp();
							int id = BoardUtils.getArrayCoord(_curSelection);
							_helpList[id].setNewType(HelpType.help);
							
							_boardwinTimer = 1.0f; //time before regenerate
							_errorImageTimer = 0;
						}
					}
					else
					{
						//bad selection - ennemy cell - penalty
						clearHelp();
						// Moves are redrawn before the error hint so both show together until the
						// error timer clears them.
						computeMoves();
						EnnemyGenerator.showError(newPos,_ennemyInfosList,_pieceInfosList,_helpList);
						// Eat errors pass a penalty of 0, unlike the growing FillOne penalty.
						score.addPenalty(_gameType, _difficulty, 0);
						
						
						_soundManager.playError();
						_errorImageTimer = 1.0f; //time before remove
						_advice.showCantMoveEnnemy();
						_curNbError++;
						
					}
				}
				else if (BoardUtils.isCellOnBound(newPos))
				{
					//warm  player invalid move
					_advice.showMoveInvalid();
				}
			}
		}
	
}
