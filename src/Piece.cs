/*
 * Drives a board piece's sprite through its Animator. setNewInfos records which animation state
 * the new type and color need, and updateSprite applies it later, hiding the object for empty
 * pieces. An empty pending name means there is nothing to do, so each change is applied once.
 */
using UnityEngine;

public class Piece : MonoBehaviour
{
	private Animator _anim;
	private PieceInfos _infos;
	/// <summary>
	/// The pending state name starts as "empty", so the first updateSprite hides the piece.
	/// </summary>
	private string _animToDo;
	
		private void Awake ()
	{
		_anim = GetComponent<Animator>();
		_infos = new PieceInfos();
		_infos.type = PieceType.empty;
		_infos.color = PieceColor.black;
		_animToDo = "empty";
	}
	
	public void updateSprite()
	{
		if(_animToDo == string.Empty){ return; }
		if(_animToDo == "empty")
		{
			gameObject.SetActive(false);
			_animToDo = string.Empty;
		}
		else
		{
			gameObject.SetActive(true);
			_anim.Play(_animToDo,0);
			_animToDo = string.Empty;
		}
	}
	
	public void setNewInfos(PieceInfos newInfos)
	{
		// When the infos are equal, any pending name is kept as is. Types with no case here, such
		// as joker, also leave it unchanged.
		if(_infos.compare(newInfos) == false)
		{
			if(newInfos.type == PieceType.empty)
			{
				_animToDo = "empty";
			}
			else if(newInfos.color == PieceColor.black)
			{
				if(newInfos.type == PieceType.pawn){ _animToDo = "pawn_b"; }
				else if(newInfos.type == PieceType.rook){ _animToDo = "rook_b"; }
				else if(newInfos.type == PieceType.knight){ _animToDo = "knight_b"; }
				else if(newInfos.type == PieceType.bishop){ _animToDo = "bishops_b"; }
				else if(newInfos.type == PieceType.queen){ _animToDo = "queen_b"; }
				else if(newInfos.type == PieceType.king){ _animToDo = "king_b"; }
			}
			else
			{
				// Every color other than black, including all, gets the _w states.
				if(newInfos.type == PieceType.pawn){ _animToDo = "pawn_w"; }
				else if(newInfos.type == PieceType.rook){ _animToDo = "rook_w"; }
				else if(newInfos.type == PieceType.knight){ _animToDo = "knight_w"; }
				else if(newInfos.type == PieceType.bishop){ _animToDo = "bishops_w"; }
				else if(newInfos.type == PieceType.queen){ _animToDo = "queen_w"; }
				else if(newInfos.type == PieceType.king){ _animToDo = "king_w"; }
			}
		}
		
		// Copies the fields rather than keeping newInfos, so the caller may reuse its instance.
		_infos.set(newInfos);
	}
}
