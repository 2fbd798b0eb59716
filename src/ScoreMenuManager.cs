/*
 * Drives the score and time-over menu. It fills labels with localized text, toggles validity
 * icons, arrow buttons and trophy sprites, and handles a warning popup used before replaying the
 * same levels. The current-result and previous-result panels are filled by two separate setters
 * that share one rule: a time of -1 means there is no result, so the fields show slashes and both
 * icons stay hidden. Replays go through board, and the same-levels mode is always set before
 * restart is called. The Inspector must assign every public reference, because each method uses
 * them without null checks.
 */
using UnityEngine;

public class ScoreMenuManager : MonoBehaviour {
	
	/// <summary>
	/// Board that the replay methods configure and restart.
	/// </summary>
	public Board board;
	public UIWidget 		_scoreWidgetGUI;
	public UILabel 			_scoreGUI;
	
	//infos
	public UILabel _boardGUI;
	public UILabel _timeGUI;
	public UILabel _errorGUI;
	public UILabel _pointsGUI;
	public UILabel _prevPlayerGUI;
	public UILabel _prevTimeGUI;
	public UILabel _prevErrorGUI;
	public UILabel _prevScoreGUI;
	public UILabel _prevPointsGUI;
	
	//valid / unvalid icons 
	public UISprite 		valYesIcon;
	public UISprite 		valNoIcon;
	public UISprite 		valPrevYesIcon;
	public UISprite 		valPrevNoIcon;
	
	//side buttons
	public UIButton 		leftArrow;
	public UIButton 		rightArrow;
	
	//to edit for online score submit
	public UILabel 			_scoreSubmitGUI;

	//trophies
	public UISprite 		endTrophy1;
	public UISprite 		endTrophy2;
	public UISprite 		endTrophy3;
	public UISprite 		subTrophy1;
	public UISprite 		subTrophy2;
	public UISprite 		subTrophy3;
	
	//sameLevel switch popup
	public UIWidget			sameLevelWarnUI;

	//other		
	private Color 			_colorRed = new Color(0.7f, 0.19f, 0.19f);

	/// <summary>
	/// Writes the bare number to the score label and a localized line to the submit label, e.g. 120
	/// gives the localized "Score" text followed by " : 120".
	/// </summary>
	public void setScore(int score)
	{
		_scoreGUI.text = score.ToString();
		_scoreSubmitGUI.text = getText("Score") + " : " + score;
	}

	public void score_Open ()
	{
		_scoreWidgetGUI.gameObject.SetActive(true);
	}
	
	public void score_Close ()
	{
		_scoreWidgetGUI.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Turns off the colliders under the score widget before opening the popup, so the menu behind
	/// it cannot be clicked; sameLevelWarn_close turns them back on.
	/// </summary>
	public void sameLevelWarn_open()
	{
		//first disable menu buttons
		MenuManager.enableColliders(_scoreWidgetGUI.gameObject, false);	
		MenuManager.open(sameLevelWarnUI);
	}
	
	public void sameLevelWarn_close()
	{
		//enable back menu buttons
		MenuManager.enableColliders(_scoreWidgetGUI.gameObject, true);	
		MenuManager.close(sameLevelWarnUI);	
	}
	
	public bool isSameLevelWarn_open()
	{
		return MenuManager.isOpen(sameLevelWarnUI);
	}

	public bool isSameLevelWarn_closed()
	{
		return MenuManager.isClosed(sameLevelWarnUI);
	}
	
	/// <summary>
	/// Closes the warning first so the menu colliders come back, then turns on same-levels mode
	/// before restarting.
	/// </summary>
	public void replaySameLevels()
	{
		sameLevelWarn_close();
		board.setSameLevelsMode(true);
		board.restart();
	}
	
	/// <summary>
	/// Clears same-levels mode before restarting, so a normal replay does not keep the mode that
	/// replaySameLevels set.
	/// </summary>
	public void replay()
	{
		board.setSameLevelsMode(false);
		board.restart();
	}
	

	/// <summary>
	/// Fills the current-result panel. With time -1, the time, errors and points fields show "/"
	/// and both icons stay hidden; otherwise exactly one of the yes and no icons shows, chosen by
	/// succeed. The board label is written in both cases, e.g. 3 and 10 give "Board : 3/10" with
	/// the localized prefix.
	/// </summary>
	public void setTimeOverMenuInfos(int curBoard, int nbBoard,
	                                 float time, int errors, int points, bool succeed)
	{
		bool valid = false;
		bool invalid = false;
		
		// The points label is reset to black on every call, so a red left by earlier negative
		// points does not carry over; only negative points in the played branch turn it red.
		_pointsGUI.color = Color.black;
		if (time == -1)
		{
			_timeGUI.text = "/";
			_errorGUI.text = "/";
			_pointsGUI.text = "/";
		}
		else
		{
			if (succeed)
				valid = true;
			else
				invalid = true;
			
			// Time is shown with one decimal in the current culture's format, e.g. 12.34 becomes
			// "12.3" followed by "s".
			_timeGUI.text = getText("Time") + " : " + getTimeString(time) + "s";
			_errorGUI.text = getText("Errors") + " : " + System.Convert.ToString(errors);
			_pointsGUI.text = getText("Points") + " : " + System.Convert.ToString(points);
			
			//points color
			if (points < 0)
				_pointsGUI.color = _colorRed;
		}
		
		_boardGUI.text = getText("Board") + " : " + curBoard + "/" + nbBoard;		

		valYesIcon.gameObject.SetActive(valid);
		valNoIcon.gameObject.SetActive(invalid);
	}

	/// <summary>
	/// Works like setTimeOverMenuInfos, but for the previous-result panel: it has no board label,
	/// and it writes the score label even when time is -1.
	/// </summary>
	public void setTimeOverMenuInfosPrev(float time, int errors, int points, int score, bool succeed)
	{
		bool valid = false;
		bool invalid = false;
		
		_prevPointsGUI.color = Color.black;
		if (time == -1)
		{
			_prevTimeGUI.text = "/";
			_prevErrorGUI.text = "/";
			_prevPointsGUI.text = "/";

		}
		else
		{
			if (succeed)
				valid = true;
			else
				invalid = true;
			
			_prevTimeGUI.text = getText("Time") + " : " + getTimeString(time) + "s";
			_prevErrorGUI.text = getText("Errors") + " : " + System.Convert.ToString(errors);
			_prevPointsGUI.text = getText("Points") + " : " + System.Convert.ToString(points);

			//points color
			if (points < 0)
				_prevPointsGUI.color = _colorRed;
		}

		_prevScoreGUI.text = getText("Score") + " : " + System.Convert.ToString(score);
		
		valPrevYesIcon.gameObject.SetActive(valid);
		valPrevNoIcon.gameObject.SetActive(invalid);
	}

	/// <summary>
	/// Hides both previous-result icons whatever setTimeOverMenuInfosPrev last set.
	/// </summary>
	public void hidePrevValidationIcon ()
	{
		valPrevYesIcon.gameObject.SetActive(false);
		valPrevNoIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Both arrows are visible if either one is usable, and both are hidden only when neither is. A
	/// visible arrow that cannot be used is shown disabled; e.g. left true and right false shows
	/// both arrows, with the right one in Disabled state and its colliders off.
	/// </summary>
	public void updateArrows (bool left, bool right)
	{
		if (!left && !right) {
			leftArrow.gameObject.SetActive (false);
			rightArrow.gameObject.SetActive (false);
		}
		else
		{
			leftArrow.gameObject.SetActive (true);
			rightArrow.gameObject.SetActive (true);
		}

		enableButton (leftArrow, left);
		enableButton (rightArrow, right);

	}

	/// <summary>
	/// Toggles each Collider2D found on the button and its active children, then sets the button's
	/// state to Disabled or Normal to match.
	/// </summary>
	private void enableButton (UIButton b, bool enable) 
	{
		Collider2D[] colliders = b.gameObject.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D c in colliders) {
			c.enabled = enable;
		}

		if (!enable)
			b.SetState (UIButtonColor.State.Disabled, true);
		else
			b.SetState (UIButtonColor.State.Normal, true);
	}

	/// <summary>
	/// The previous-result validity icons are not touched here; hidePrevValidationIcon hides them.
	/// </summary>
	public void setEnableTimeOverPrevInfos(bool enable)
	{		
		_prevPlayerGUI.gameObject.SetActive(enable);
		_prevTimeGUI.gameObject.SetActive(enable);
		_prevErrorGUI.gameObject.SetActive(enable);
		_prevScoreGUI.gameObject.SetActive(enable);
		_prevPointsGUI.gameObject.SetActive(enable);
	}
	
	/// <summary>
	/// Every localized label prefix in this class is looked up here.
	/// </summary>
	private string getText(string key)
	{
		return Localization.Get (key);
	}

	private string getTimeString(float time)
	{
		return time.ToString("0.0");
	}
	
	/// <summary>
	/// Hides all six trophy sprites, then shows the end and sub pair for num 1, 2 or 3; any other
	/// value, such as 0, leaves them all hidden.
	/// </summary>
	public void setTrophy (int num)
	{
		//RESET
		endTrophy1.gameObject.SetActive(false);
		endTrophy2.gameObject.SetActive(false);
		endTrophy3.gameObject.SetActive(false);
		
		subTrophy1.gameObject.SetActive(false);
		subTrophy2.gameObject.SetActive(false);
		subTrophy3.gameObject.SetActive(false);
		
		//SET
		if (num == 1)
		{
			endTrophy1.gameObject.SetActive(true);
			subTrophy1.gameObject.SetActive(true);
		}
		else if (num == 2)
		{
			endTrophy2.gameObject.SetActive(true);
			subTrophy2.gameObject.SetActive(true);
		}
		else if (num == 3)
		{
			endTrophy3.gameObject.SetActive(true);
			subTrophy3.gameObject.SetActive(true);
		}
	}
}
