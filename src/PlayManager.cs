/*
 * Connects the player to Google Play Games, shows its leaderboards and achievements, submits
 * scores and reports trophy achievements, keeping a set of status labels in step with the
 * connection. A request made while offline stores a pending action in _message and starts a
 * connection; the player_connected handler then runs that action and clears it. Each connection
 * attempt registers OnConnectionResult for a single result, and that handler shows localized
 * errors. Leaderboard ids and achievement names come from the board's current game type and
 * difficulty.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour
{
	public ScoreMenuManager scoreMenu;
	public Board board;
	public Score score;
	public UILabel connectButtonLblUI;
	public UILabel disconnectButtonLblUI;
	public UILabel userLblUI;
	public UILabel statutLblUI;
	public UILabel statutOnlineLblUI;
	public UILabel statutOfflineLblUI;
	public UILabel statutConnectingLblUI;
	public UI2DSprite avatar;
	
	public MenuManager menuManager;
	
	/// <summary>
	/// Action to run once a connection started for it succeeds.
	/// </summary>
	enum GPActionMessage 
	{
	    None, LoadLeaderBoard, CurLoadLeaderBoard, SunmitScore, LoadAchievements
	}
	
	/// <summary>
	/// Starts as None. A later offline request overwrites an earlier one, and a failed connection
	/// leaves it set until the next player_connected event.
	/// </summary>
	private GPActionMessage _message;
	
	public UILabel connectionStatut;
	public UILabel connectionErrorLbl;
	public UILabel debugLbl;
	
	/// <summary>
	/// On the Windows player and in the editor this reports connected without asking Google Play,
	/// so guarded methods go on to call GooglePlayManager there.
	/// </summary>
	public bool isConnected()
	{
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.isEditor)
		{
			return true;
		}
		
		return (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED);
	}
	
	/// <summary>
	/// Starts in the offline state, then subscribes the connection and score handlers for the
	/// object's lifetime.
	/// </summary>
	private void Start ()
	{
		setStatutLblOffline();
		userLblUI.text = string.Empty;
		
		//Subscribe for events
		GooglePlayConnection.instance.addEventListener ("player_connected", OnPlayerConnected);
		GooglePlayConnection.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		
		//score submition events
		GooglePlayManager.instance.addEventListener("score_submited", OnScoreSubmited);
		GooglePlayManager.instance.addEventListener("score_request_received", OnScoreListLoaded);
	}
	
	private void updateAvatar()
	{
		avatar.gameObject.SetActive(isConnected());
	}
	
	/// <summary>
	/// Each status method activates exactly one of the three status labels. The online and offline
	/// methods also swap the connect and disconnect labels and refresh the avatar.
	/// </summary>
	private void setStatutLblOnline()
	{
		statutOnlineLblUI.gameObject.SetActive(true);
		statutOfflineLblUI.gameObject.SetActive(false);
		statutConnectingLblUI.gameObject.SetActive(false);
		connectButtonLblUI.gameObject.SetActive(false);
		disconnectButtonLblUI.gameObject.SetActive(true);
		updateAvatar();
	}
	
	private void setStatutLblOffline()
	{
		statutOnlineLblUI.gameObject.SetActive(false);
		statutOfflineLblUI.gameObject.SetActive(true);
		statutConnectingLblUI.gameObject.SetActive(false);
		connectButtonLblUI.gameObject.SetActive(true);
		disconnectButtonLblUI.gameObject.SetActive(false);
		updateAvatar();
	}
	
	/// <summary>
	/// Hides both button labels and leaves the avatar as it is while a connection is pending.
	/// </summary>
	private void setStatutLblConnecting()
	{
		statutOnlineLblUI.gameObject.SetActive(false);
		statutOfflineLblUI.gameObject.SetActive(false);
		statutConnectingLblUI.gameObject.SetActive(true);
		connectButtonLblUI.gameObject.SetActive(false);
		disconnectButtonLblUI.gameObject.SetActive(false);
	}
	
	private void OnScoreListLoaded(CEvent e)
	{

	}
	
	public void loadScores ()
	{
		if(!isConnected()){ return; }
		debugLbl.text = "load";
		// Asks for today's player-centered global scores on the current game's leaderboard.
		GooglePlayManager.instance.loadPlayerCenteredScores(getLeaderBoardId(),GPBoardTimeSpan.TODAY,GPCollectionType.GLOBAL, 1);
	}
	
	/// <summary>
	/// Returns -1 when not connected or when no leaderboard is held for the current id, 0 when the
	/// player has no score for today, and otherwise that score.
	/// </summary>
	public int getBestScore()
	{
		if(!isConnected()){ return -1; }
		GPLeaderBoard ld = GooglePlayManager.instance.GetLeaderBoard(getLeaderBoardId());
		if( ld != null ) 
		{
			GPScore curScore = ld.GetCurrentPlayerScore(GPBoardTimeSpan.TODAY, GPCollectionType.GLOBAL);
			if(curScore == null){ return 0; } 
			return curScore.score;
		}
		return -1;
	}
	
	/// <summary>
	/// Toggles the connection: it connects when offline and disconnects when online. In the editor
	/// isConnected is true, so this always disconnects there.
	/// </summary>
	public void connectGooglePlay()
	{
		connectionStatut.text = "connection...";
		
		// Only changes the label text; the method carries on.
		if(GooglePlayConnection.instance == null)
		{
			connectionStatut.text = "connection... GooglePlay NULL";
		}
		
		if(!isConnected())
		{
			connectAndEvent();
			connectionStatut.text = "connection (no crash )...";
		}
		else
		{
			GooglePlayConnection.instance.disconnect();
			connectionStatut.text = "disconnection (no crash )...";
		}
	}
	
	/// <summary>
	/// Outside the editor and the Windows player, this shows the connecting state and starts a
	/// connection. On those two platforms it only closes the begin-connect menu if it is open.
	/// </summary>
	public void forceConnectGooglePlay()
	{
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.isEditor)
		{
			if(menuManager.isbeginConnect_open())
			{
				menuManager.beginConnect_close();
			}
			return;
		}
		
		setStatutLblConnecting();
		
		connectAndEvent();
	}
	
	/// <summary>
	/// Removing the handler before adding it keeps repeated calls from registering it twice, so
	/// each attempt gets one OnConnectionResult call.
	/// </summary>
	private void connectAndEvent()
	{
		GooglePlayConnection.instance.removeEventListener("connection_result_received", OnConnectionResult);
		GooglePlayConnection.instance.addEventListener("connection_result_received", OnConnectionResult);
		GooglePlayConnection.instance.connect();
	}
	
	public void submitScore()
	{
		if(!isConnected()){ return; }
		doSubmit();
	}
	
	private void OnScoreSubmited(CEvent e)
	{
		GooglePlayResult result = e.data as GooglePlayResult;
		if(!result.isSuccess)
		{
			return;
		}
	}
	
	/// <summary>
	/// When offline, stores the pending action and connects, and OnPlayerConnected then opens the
	/// UI. showCurLeaderBoards and showAchievements follow the same pattern.
	/// </summary>
	public void showLeaderBoards()
	{
		if(!isConnected())
		{
			statutLblUI.text = "connect and load..";
			_message = GPActionMessage.LoadLeaderBoard;
			connectAndEvent();
		}
		else
		{
			doLeaderBoard();
		}
	}
	
	public void showCurLeaderBoards()
	{
		if(!isConnected())
		{
			statutLblUI.text = "connect and load..";
			_message = GPActionMessage.CurLoadLeaderBoard;
			connectAndEvent();
		}
		else
		{
			doCurLeaderBoard();
		}
	}
	
	public void showAchievements()
	{
		if(!isConnected())
		{
			statutLblUI.text = "connect and load..";
			_message = GPActionMessage.LoadAchievements;
			connectAndEvent();
		}
		else
		{
			doShowAchievements();
		}
	}
	
	/// <summary>
	/// The deferred network status maps to the localized no-internet text; any other response shows
	/// its raw message.
	/// </summary>
	private string getErrorMessage(GooglePlayResult result)
	{
		if(result.response == GooglePlayResponceCode.STATUS_NETWORK_ERROR_OPERATION_DEFERRED)
		{
			return Localization.Get("error_no_internet_connection");
		}
		else
		{
			return "Message : " + result.message;
		}
	}
	
	/// <summary>
	/// Updates the user label and online state, closes the begin-connect menu and stores 1 under
	/// KeyPref.GoogleConnected. It then runs any pending action, clearing it first.
	/// </summary>
	private void OnPlayerConnected() 
	{
		userLblUI.text = GooglePlayManager.instance.player.name;
		setStatutLblOnline();
		
		if(menuManager.isbeginConnect_open())
		{
			menuManager.beginConnect_close();
		}
		
		PlayerPrefs.SetInt(KeyPref.GoogleConnected, 1);
		if(_message == GPActionMessage.LoadLeaderBoard)
		{
			_message = GPActionMessage.None;
			doLeaderBoard();
		}
		else if(_message == GPActionMessage.CurLoadLeaderBoard)
		{
			_message = GPActionMessage.None;
			doCurLeaderBoard();
		}
		else if(_message == GPActionMessage.LoadAchievements)
		{
			_message = GPActionMessage.None;
			doShowAchievements();
		}
	}
	
	/// <summary>
	/// Stores 0 under KeyPref.GoogleConnected so the flag matches the offline state.
	/// </summary>
	private void OnPlayerDisconnected() 
	{
		connectionStatut.text = "disconection :ok";
		userLblUI.text = string.Empty;
		setStatutLblOffline();
		PlayerPrefs.SetInt(KeyPref.GoogleConnected, 0);
	}
	
	/// <summary>
	/// Handles one connection attempt. The handler removes itself, so a later attempt must register
	/// it again through connectAndEvent. Nothing is needed here on success, since the
	/// player_connected event updates the UI.
	/// </summary>
	private void OnConnectionResult(CEvent e) 
	{
		//Remove Liesteners
		GooglePlayConnection.instance.removeEventListener("connection_result_received", OnConnectionResult);
		
		GooglePlayConnectionResult result = e.data as GooglePlayConnectionResult;
		connectionStatut.text = "Connection Result :  " + result.code.ToString();
		GooglePlayConnectionResultCode resultCode = result.code;
		// This is checked before IsSuccess, so SIGN_IN_REQUIRED always gets the internet hint
		// rather than the code-based message.
		if(resultCode == GooglePlayConnectionResultCode.SIGN_IN_REQUIRED)
		{
			connectionErrorLbl.text = Localization.Get("make_sure_internet");
			menuManager.connectionError_open();
		}
		else
		{
			if(!result.IsSuccess)
			{
				// The message is "<Error> : CODE " followed by localized text for the code; for
				// NETWORK_ERROR that is the prefix plus the NETWORK_ERROR text. SERVICE_INVALID
				// and SERVICE_MISSING also append the update hint, and unknown codes show the
				// prefix alone.
				string strResult = Localization.Get("Error") + " : " + result.code.ToString() + " ";
				string trace = Localization.Get("update_google_play_service");
				if(resultCode == GooglePlayConnectionResultCode.SERVICE_INVALID)
				{
					connectionErrorLbl.text = strResult + Localization.Get("SERVICE_INVALID") + trace;
				}
				else if(resultCode == GooglePlayConnectionResultCode.SERVICE_DISABLED)
				{
					connectionErrorLbl.text = strResult + Localization.Get("SERVICE_DISABLED");
				}
				else if(resultCode == GooglePlayConnectionResultCode.SERVICE_MISSING)
				{
					connectionErrorLbl.text = strResult + Localization.Get("SERVICE_MISSING") + trace;
				}
				else if(resultCode == GooglePlayConnectionResultCode.NETWORK_ERROR)
				{
					connectionErrorLbl.text = strResult + Localization.Get("NETWORK_ERROR");
				}
				else if(resultCode == GooglePlayConnectionResultCode.INVALID_ACCOUNT)
				{
					connectionErrorLbl.text = strResult + Localization.Get("INVALID_ACCOUNT");
				}
				else if(resultCode == GooglePlayConnectionResultCode.DRIVE_EXTERNAL_STORAGE_REQUIRED)
				{
					connectionErrorLbl.text = strResult + Localization.Get("DRIVE_EXTERNAL_STORAGE_REQUIRED");
				}
				else if(resultCode == GooglePlayConnectionResultCode.SERVICE_VERSION_UPDATE_REQUIRED)
				{
					connectionErrorLbl.text = strResult + Localization.Get("SERVICE_VERSION_UPDATE_REQUIRED");
				}
				else
				{
					connectionErrorLbl.text = strResult;
				}
				menuManager.connectionError_open();
			}
		}
	}
	
	private void doShowAchievements()
	{
		GooglePlayManager.instance.showAchivmentsUI();
	}
	
	private void doLeaderBoard()
	{
		GooglePlayManager.instance.showLeaderBoardsUI();
	}
	
	private void doCurLeaderBoard()
	{
		GooglePlayManager.instance.showLeaderBoardById(getLeaderBoardId());
	}
	
	private void doSubmit ()
	{
		statutLblUI.text = Localization.Get("statut_submit");
		// Submits the current score to the leaderboard for the current game type and difficulty.
		GooglePlayManager.instance.submitScoreById(getLeaderBoardId(),score.getScore());
	}
	
	private string getLeaderBoardId()
	{
		Difficulty difficulty = board.getDifficulty();
		GameType gameType = board.getGameType();
		return getLeaderBoardId(gameType, difficulty);
	}
	
	/// <summary>
	/// Returns a fixed id for each game type and difficulty. Any other combination yields an empty
	/// string, which callers pass on unchanged.
	/// </summary>
	private string getLeaderBoardId(GameType gameType, Difficulty difficulty)
	{
		if(gameType == GameType.FillOne )
		{

			if (difficulty == Difficulty.easy)
			{
				return "YOUR_LEADERBOARD_ID_JCC_EASY";
			}
			else if (difficulty == Difficulty.medium)
			{
				return "YOUR_LEADERBOARD_ID_JCC_MEDIUM";
			}
			else if (difficulty == Difficulty.advanced)
			{
				return "YOUR_LEADERBOARD_ID_JCC_ADVANCED";
			}
		}
		else if(gameType == GameType.Eat)
		{
			if (difficulty == Difficulty.easy)
			{
				return "YOUR_LEADERBOARD_ID_EAT_EASY";
			}
			else if (difficulty == Difficulty.medium)
			{
				return "YOUR_LEADERBOARD_ID_EAT_MEDIUM";
			}
			else if (difficulty == Difficulty.advanced)
			{
				return "YOUR_LEADERBOARD_ID_EAT_ADVANCED";
			}
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Maps game type and difficulty to an achievement name in the same way, with an empty string
	/// for other combinations.
	/// </summary>
	private string getTrophyAchievementName()
	{
		Difficulty difficulty = board.getDifficulty();
		GameType gameType = board.getGameType();
		
		if(gameType == GameType.FillOne )
		{
			if (difficulty == Difficulty.easy)
			{
				return "achievement_last_square__easy";
			}
			if (difficulty == Difficulty.medium)
			{
				return "achievement_last_square__medium";
			}
			if (difficulty == Difficulty.advanced)
			{
				return "achievement_last_square__advanced";
			}
		}
		else if(gameType == GameType.Eat )
		{
			if (difficulty == Difficulty.easy)
			{
				return "achievement_take_all__easy";
			}
			if (difficulty == Difficulty.medium)
			{
				return "achievement_take_all__medium";
			}
			if (difficulty == Difficulty.advanced)
			{
				return "achievement_take_all__advanced";
			}
		}
		return string.Empty;
	}
	
	public void recAchievementTrophy()
	{
		if(!isConnected()){ return; }
		
		string achievement = getTrophyAchievementName();
		
		// This direct state check means nothing is reported in the editor or the Windows player,
		// where isConnected returns true regardless.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) 
		{
			GooglePlayManager.instance.reportAchievement(achievement);
		} 
	}
	
	public void resetLeaderboard ()
	{
		Debug.Log ("reset leaderboard");
	}
}
