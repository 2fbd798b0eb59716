// Stand-in for the Android plugin's Google Play Games services (GooglePlayConnection,
// GooglePlayManager and their results). No network and no sign-in service: the sign-in answers at
// once with the code that the setting GOOGLE_PLAY_RESULT names (SUCCESS by default), the player is
// this machine's user, and leaderboards and achievements are kept for the run. The Google screens
// print what they would list.
using System;
using System.Collections.Generic;

public enum GooglePlayConnectionResultCode
{
	SUCCESS,
	SIGN_IN_REQUIRED,
	SERVICE_INVALID,
	SERVICE_DISABLED,
	SERVICE_MISSING,
	NETWORK_ERROR,
	INVALID_ACCOUNT,
	DRIVE_EXTERNAL_STORAGE_REQUIRED,
	SERVICE_VERSION_UPDATE_REQUIRED,
}

public class GooglePlayConnectionResult
{
	public GooglePlayConnectionResultCode code;
	public bool IsSuccess => code == GooglePlayConnectionResultCode.SUCCESS;
}

public enum GooglePlayResponceCode
{
	STATUS_OK,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED,
}

public class GooglePlayResult
{
	public bool isSuccess;
	public GooglePlayResponceCode response;
	public string message = string.Empty;
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	private GPConnectionState _state = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state => instance._state;

	public void connect()
	{
		string setting = Environment.GetEnvironmentVariable("GOOGLE_PLAY_RESULT");
		GooglePlayConnectionResultCode code = string.IsNullOrEmpty(setting) ? GooglePlayConnectionResultCode.SUCCESS : Enum.Parse<GooglePlayConnectionResultCode>(setting);
		if (code == GooglePlayConnectionResultCode.SUCCESS)
		{
			_state = GPConnectionState.STATE_CONNECTED;
		}
		dispatch("connection_result_received", new GooglePlayConnectionResult { code = code });
		if (code == GooglePlayConnectionResultCode.SUCCESS)
		{
			dispatch("player_connected");
		}
	}

	public void disconnect()
	{
		_state = GPConnectionState.STATE_DISCONNECTED;
		dispatch("player_disconnected");
	}
}

public class GooglePlayer
{
	public string name = Environment.UserName;
}

public class GPScore
{
	public int score;
}

public class GPLeaderBoard
{
	internal GPScore best;

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection)
	{
		return best;
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	private readonly SortedDictionary<string, GPLeaderBoard> _leaderBoards = new SortedDictionary<string, GPLeaderBoard>();
	private readonly List<string> _achievements = new List<string>();

	public GooglePlayer player { get; } = new GooglePlayer();

	/// <summary>
	/// Keeps the player's best score on that leaderboard.
	/// </summary>
	public void submitScoreById(string leaderBoardId, int score)
	{
		if (!_leaderBoards.ContainsKey(leaderBoardId))
		{
			_leaderBoards[leaderBoardId] = new GPLeaderBoard();
		}
		GPLeaderBoard board = _leaderBoards[leaderBoardId];
		if (board.best == null || board.best.score < score)
		{
			board.best = new GPScore { score = score };
		}
		dispatch("score_submited", new GooglePlayResult { isSuccess = true });
	}

	public GPLeaderBoard GetLeaderBoard(string leaderBoardId)
	{
		return _leaderBoards.TryGetValue(leaderBoardId, out GPLeaderBoard board) ? board : null;
	}

	public void loadPlayerCenteredScores(string leaderBoardId, GPBoardTimeSpan timeSpan, GPCollectionType collection, int maxResults)
	{
		dispatch("score_request_received", new GooglePlayResult { isSuccess = true });
	}

	public void reportAchievement(string achievementId)
	{
		if (!_achievements.Contains(achievementId))
		{
			_achievements.Add(achievementId);
		}
	}

	public void showLeaderBoardsUI()
	{
		Console.WriteLine("[Google Play] leaderboards of " + player.name + ": " + (_leaderBoards.Count == 0 ? "no score yet" : string.Empty));
		foreach (string id in _leaderBoards.Keys)
		{
			showLeaderBoardById(id);
		}
	}

	public void showLeaderBoardById(string leaderBoardId)
	{
		GPLeaderBoard board = GetLeaderBoard(leaderBoardId);
		Console.WriteLine("[Google Play] " + leaderBoardId + ": " + (board == null ? "no score yet" : "best " + board.best.score));
	}

	public void showAchivmentsUI()
	{
		Console.WriteLine("[Google Play] achievements unlocked: " + (_achievements.Count == 0 ? "none" : string.Join(", ", _achievements)));
	}
}
