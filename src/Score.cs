/*
 * Keeps the player's score, flashes a bonus or penalty label for one second, and shows trophies as
 * the score crosses 500, 1000 and 1500. Each add or penalty updates _score, shows the signed
 * amount, places the label by the score's digit count and refreshes the score text. Update counts
 * the flash timer down and hides the label when it runs out.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public UILabel scoreGUI;
	public UILabel bonusGUI;
	
	private int _score;
	private float _bonusTimer;
	
	public Trophy trophy1;
	public Trophy trophy2;
	public Trophy trophy3;
	
	public SoundManager _soundmanager;
	
	private void Awake ()
	{
	}
	
	/// <summary>
	/// Accepts scores from 100 to 1,000,000 inclusive.
	/// </summary>
	public bool canSubmit ()
	{
		if(_score < 100 || _score > 1000000){ return false; }
		return true;
	}
	
	private void Update ()
	{
		updateBonus();
	}
	
	public void init()
	{
		_score = 0;
		_bonusTimer = 0;
		
		trophy1.init();
		trophy2.init();
		trophy3.init();
		
		updateGUI();
	}
	
	public int getScore()
	{
		return _score;
	}
	
	/// <summary>
	/// Points per solve for advanced, medium and any other difficulty: FillOne gives 200, 100 or
	/// 80, and Eat gives 150, 150 or 75. Any other game type adds and shows +0.
	/// </summary>
	public void addScore(GameType gameType, Difficulty difficulty)
	{
		int scoreAdd = 0;
		if(gameType == GameType.FillOne )
		{	 
			if(difficulty == Difficulty.advanced){ scoreAdd = 200; } 
			else if(difficulty == Difficulty.medium){ scoreAdd = 100; } 
			else { scoreAdd = 80; }
		}
		else if(gameType == GameType.Eat )
		{
			if(difficulty == Difficulty.advanced){ scoreAdd = 150; } 
			else if(difficulty == Difficulty.medium){ scoreAdd = 150; } 
			else { scoreAdd = 75; }
		}

		showBonus(scoreAdd);
		_score += scoreAdd;
		manageScoreTrophy();
		updateGUI();
	}
	
	/// <summary>
	/// Only Eat games score here: 25 for advanced or medium, and 20 otherwise.
	/// </summary>
	public void addScoreMini(GameType gameType, Difficulty difficulty)
	{
		int scoreAdd = 0;
		if(gameType == GameType.Eat )
		{
			if(difficulty == Difficulty.advanced){ scoreAdd = 25; } 
			else if(difficulty == Difficulty.medium){ scoreAdd = 25; } 
			else { scoreAdd = 20; }
		}

		showBonus(scoreAdd);
		_score += scoreAdd;
		manageScoreTrophy();
		updateGUI();
	}
	
	/// <summary>
	/// The base is -15 for FillOne and Eat and 0 otherwise, minus penaltyAdd, so penaltyAdd 5 gives
	/// -20. The label shows the full amount even when the score clamps at 0, and no trophy check
	/// runs.
	/// </summary>
	public void addPenalty(GameType gameType, Difficulty difficulty, int penaltyAdd)
	{
		int scoreSub = 0;
		if(gameType == GameType.FillOne )
		{
			scoreSub = -15; 
		} 
		else if(gameType == GameType.Eat )
		{
			scoreSub = -15; 
		}
		
		scoreSub -= penaltyAdd;
		
		showPenalty(scoreSub);
		_score += scoreSub;
		if(_score < 0){ _score = 0; }
		updateGUI();
	}
	
	/// <summary>
	/// FillOne gives 15 on easy and 5 otherwise; other game types give 0.
	/// </summary>
	public int getCumulativePenalty(GameType gameType, Difficulty difficulty)
	{
		if(gameType == GameType.FillOne)
		{
			if(difficulty == Difficulty.easy){ return 15; } 
			return 5;
		}
		return 0;
	}
	
	public void clean()
	{
		_bonusTimer = 0.0f;
	}
	
	private void updateGUI()
	{
		scoreGUI.text = _score.ToString();
		updateBonusTextPos();
	}
	
	private void showBonus (int bonus)
	{
		_bonusTimer = 1.0f;
		bonusGUI.text = "+" + bonus.ToString();
		bonusGUI.gameObject.SetActive(true);
		bonusGUI.color = Color.green;
	}
	
	private void showPenalty (int penalty)
	{
		_bonusTimer = 1.0f;
		bonusGUI.text = penalty.ToString();
		bonusGUI.gameObject.SetActive(true);
		bonusGUI.color = Color.red;
	}
	
	private void updateBonus ()
	{
		if(_bonusTimer > 0.0f)
		{
			_bonusTimer -= Time.deltaTime;
			if(_bonusTimer <= 0.0f)
			{
				_bonusTimer = 0.0f;
				bonusGUI.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Moves the label 20 units right per digit, from 140 for one digit to 240 for six or more
	/// digits; 1234 gives 200.
	/// </summary>
	private void updateBonusTextPos ()
	{
		Vector3 pos = bonusGUI.gameObject.transform.localPosition;
		if (_score < 10)
		{
			pos.x = 140f;
		} 
		else if (_score < 100)
		{
			pos.x = 160f;
		} 
		else if (_score < 1000)
		{
			pos.x = 180f;
		} 
		else if (_score < 10000)
		{
			pos.x = 200f;
		} 
		else if (_score < 100000)
		{
			pos.x = 220f;
		} 
		else 
		{
			pos.x = 240f;
		} 
		bonusGUI.gameObject.transform.localPosition = pos;
	}
	
	/// <summary>
	/// The else-if chain shows at most one trophy per call, so a jump from 400 to 1100 shows only
	/// trophy1 on that call while trophy1 is unused.
	/// </summary>
	private void manageScoreTrophy ()
	{
		if(!trophy1.isAlreadyUsed() && _score >= 500)
		{
			trophy1.show();
		}
		else if(!trophy2.isAlreadyUsed() && _score >= 1000)
		{
			trophy2.show();
		} 
		else if(!trophy3.isAlreadyUsed() && _score >= 1500)
		{
			trophy3.show();
		} 
	}
	
	/// <summary>
	/// Returns the highest used trophy, so it returns 3 whenever trophy3 is used, whatever the
	/// state of the others.
	/// </summary>
	public int getTrophyNum()
	{
		if(trophy3.isAlreadyUsed()){ return 3; }
		if(trophy2.isAlreadyUsed()){ return 2; } 
		if(trophy1.isAlreadyUsed()){ return 1; }
		return 0;
	}
	
	public bool isHasGoldTrophy()
	{
		return (getTrophyNum() == 3);
	}
}
