/*
 * Shows timed hint messages in one label, and the difficulty and board number in two others, with
 * all text looked up through Localization. Each show method sets a message and a countdown in
 * seconds. Update ticks the countdown down; when it expires, a bravo message is cleared, and any
 * other message falls back to the main advice for the current game type.
 */
using UnityEngine;

public class AdviceManager : MonoBehaviour {

	public UILabel _advicesUI;
	public UILabel _difficultyUI;
	public UILabel _boardNumUI;
	
	float adviceTimer;
	bool _succes;
	GameType _gameType;

	void Update () {
		if(adviceTimer >0) {
			adviceTimer -= Time.deltaTime;
			
			// Example: bravo sets 1 second with _succes true, so after that second the label is
			// cleared instead of showing the main advice again.
			if(adviceTimer <= 0) {
				adviceTimer =0;
				if(_succes) {
					clean();
					_succes = false;
				}
				else
					showMainAdvice();
			}
		}
	}

	public void init(GameType gameType){
		_gameType = gameType;
		// _succes is set by bravo and reset here and when its message expires.
		_succes = false;
	}
	
	public void showMainAdvice(){
		string str = string.Empty;
		// Game types other than FillOne and Eat leave the advice label empty.
		if(_gameType == GameType.FillOne){
			str = getText("FillOne_Advice");
		}
		else if(_gameType == GameType.Eat){
			str = getText("Eat_Advice");
		}
		
		adviceTimer = 10;
		_advicesUI.text = str;
	}
	
	public void  showCantClickEnnemy(){
		adviceTimer = 4;
		_advicesUI.text = getText("Cant_Click_Eat");
	}
	
	public void showCantMoveEnnemy(){
		adviceTimer = 3;
		_advicesUI.text = getText("Cant_Move_Eat");
	}
	
	public void showMoveInvalid(){
		adviceTimer = 3;
		_advicesUI.text = getText("Cant_Move_Invalid");
	}
	
	public void clean(){
		_advicesUI.text = string.Empty;
	}
	
	public void bravo(){
		_advicesUI.text = getText("Nice");
		adviceTimer = 1;
		_succes = true;
	}

	string getDifficultyString (Difficulty difficulty) {
		if(difficulty == Difficulty.easy)
			return getText ("easy");
		else if(difficulty == Difficulty.medium)
			return getText("medium");
		else if(difficulty == Difficulty.advanced)
			return getText ("Advanced");
		else
			return string.Empty;
	}

	public void updateInfos(Difficulty difficulty, int boardNum){
		_difficultyUI.text = getText ("Difficulty") + " : " + getDifficultyString (difficulty);
		_boardNumUI.text = getText("Board") + " : " + boardNum;
	}
	
	string getText(string key){
		return Localization.Get( key );
	}
}
