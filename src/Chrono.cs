/*
 * Countdown timer component: each frame it recomputes the remaining time from Time.time and shows
 * it as mm:ss. Once under 8 seconds it turns the label red and starts the clock sound, and it
 * stops at zero. setTotalTime must run before startTimer for a new duration to take effect.
 * Freezing records the remaining time, and unfreezing shifts the start time by the paused span. A
 * DateChecker is started and stopped with each run so callers can compare the wall-clock and
 * game-time lengths of that run.
 */
using UnityEngine;
using System;

public class Chrono : MonoBehaviour
{
	public UILabel chronoGUI;
	public SoundManager soundmanager;
	
	private float _startTime;
	private float _curTime;
	private float _totalTime = 120.0f;
	
	private bool _timeFreezed;
	private float _freezeBegin;
	
	private bool _clockSoundUsed;
	
	private float _timeMarker;
	
	public UILabel debugLbl;
	
	public bool stateRun;
	
	private DateChecker _dateChecker;
	
	
	void Awake()
	{
		_dateChecker = new DateChecker();
	}
	
	public void setTotalTime(GameType gametype, Difficulty difficulty)
	{
		_totalTime = getTotalTime(gametype, difficulty);
	}
	
	/// <summary>
	/// FillOne mode: 40/60/120 s; Eat mode: 40/60/90 s; any other combination falls back to 120 s.
	/// </summary>
	public float getTotalTime(GameType gametype, Difficulty difficulty)
	{
		if(gametype == GameType.FillOne)
		{
			if(difficulty == Difficulty.easy)
			{
			   return 40.0f;
			}
			if(difficulty == Difficulty.medium)
			{
				return 60.0f;
			}
			if(difficulty == Difficulty.advanced)
			{
				return 120.0f;
			}
		}
		else if(gametype == GameType.Eat)
		{
			if(difficulty == Difficulty.easy)
			{
			   return 40.0f;
			}
			if(difficulty == Difficulty.medium)
			{
				return 60.0f;
			}
			if(difficulty == Difficulty.advanced)
			{
				return 90.0f;
			}
		}
		return 120.0f;
	}
	
	public bool isFinish()
	{
		return !this.stateRun;
	}
	
	public void startTimer()
	{
		this.chronoGUI.color = Color.white;
		_clockSoundUsed = false;
		this.soundmanager.stopClock();
		_timeFreezed = false;
		_startTime = Time.time;
		_curTime = getCurTime();
		_dateChecker.init();
		this.stateRun = true;
	}
	
	/// <summary>
	/// 75.6 seconds truncates to 75 and is formatted as "01:15".
	/// </summary>
	private string getTimerString()
	{
		int seconds = (int)_curTime;
		int minutes = seconds / 60;
		seconds = seconds % 60;
		
		return String.Format("{0:00}:{1:00}", minutes, seconds);
	}
	
	private float getCurTime()
	{
		float curTime = _totalTime - (Time.time - _startTime);
		if(curTime < 0.0f)
		{
			curTime = 0.0f;
		}
		return curTime;
	}
	
	public void freezeTime()
	{
		_timeFreezed = true;
		_freezeBegin = getCurTime();	
	}
	
	/// <summary>
	/// If freezeTime saw 50 s left and 45 s would now be left, _startTime moves 5 s later, so the
	/// count resumes from 50.
	/// </summary>
	public void unfreezeTime()
	{
		_timeFreezed = false;
		float transTime = _freezeBegin - getCurTime();
		_startTime += transTime;
	}
	
	public void setMarker()
	{
		_timeMarker = getCurTime();
	}
	
	public void stop()
	{
		this.soundmanager.stopClock();
		_timeFreezed = true;
		_curTime = 0;
		// Only the first stop of a run stamps the wall-clock end, so later calls leave the
		// measured span unchanged.
		if(stateRun)
		{
			_dateChecker.stop();
		}
		
		this.stateRun = false;
	}
	
	public float getTimeElapsedFromMarker()
	{
		return _timeMarker - getCurTime();
	}
	
	void Update()
	{
		// _curTime here still holds the value stored on the previous frame, so the stop happens
		// one frame after zero is reached.
		if(_curTime <= 0 && stateRun)
		{
			_curTime = 0;
			stop();
			return;
		}
		if(!_timeFreezed)
		{
			_curTime = getCurTime();
		}
		// _clockSoundUsed keeps the sound and the red colour to one trigger per run; startTimer
		// resets it.
		if(!_clockSoundUsed && _curTime < 8 && stateRun)
		{
			this.soundmanager.playClock();
			_clockSoundUsed = true;
			this.chronoGUI.color = Color.red;
		}
		this.chronoGUI.text = getTimerString();
	}
	
	public float getDateDifference()
	{
		return _dateChecker.getDifference();
	}
}
