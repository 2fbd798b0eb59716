/*
 * Drives a cell's help overlay. setNewType queues an Animator state name only when the type
 * changes. updateSprite applies the queued name once: it hides the object for empty, or sets the
 * sorting order (20 for move, 5 otherwise) and plays the state.
 */
using UnityEngine;

public class Help : MonoBehaviour {

	public HelpType type;
	private Animator _anim;
	private SpriteRenderer _sprite;
	private string _animToDo;
	// Use this for initialization
	void Awake () {
		type = HelpType.empty;
		_anim = GetComponent<Animator> ();
		_sprite = GetComponent<SpriteRenderer> ();
		_animToDo = "empty";
	}

	public void setNewType(HelpType newType) {
		if (type != newType) {
			if(newType == HelpType.empty) {
				_animToDo = "empty";
			}
			if(newType == HelpType.ennemy) {
				_animToDo = "ennemy";
			}
			else if(newType == HelpType.cur_ennemy) {
				_animToDo = "cur_ennemy";
			}
			else if(newType == HelpType.help) {
				_animToDo = "help";
			}
			else if(newType == HelpType.error) {
				_animToDo = "error";
			}
			else if(newType == HelpType.select) {
				_animToDo = "select";
			}
			else if(newType == HelpType.move) {
				_animToDo = "move";
			}
		}
		type = newType;
	}

	public void updateSprite() {
		// An empty pending name means nothing changed since the last apply, so repeated calls do
		// no work.
		if (_animToDo == string.Empty) {
			return;
		}
		if (_animToDo == "empty") {
			this.gameObject.SetActive(false);
			_animToDo = string.Empty;
			return;
		}
		if (_animToDo == "move") {
			_sprite.sortingOrder = 20;
		}else{
			_sprite.sortingOrder = 5;
		}
		this.gameObject.SetActive(true);
		_anim.Play (_animToDo, 0);
		_animToDo = string.Empty;
	}
	

}
