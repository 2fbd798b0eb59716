/*
 * Tracks the left mouse button. doUpdate must run each frame before isMouseLeftButtonDownJust is
 * read, and that flag is true only on the frame a press begins.
 */
using UnityEngine;

public class InputManager2 : MonoBehaviour {
	private bool mouseLeftButtonDown;
	private bool mouseLeftButtonDownJust;

	// Update is called once per frame
	public void doUpdate () {
		mouseLeftButtonDownJust = false;
		if (Input.GetMouseButtonDown (0)) {
			if(!mouseLeftButtonDown) {
				mouseLeftButtonDownJust = true;
			}
			mouseLeftButtonDown = true;
		}else if (Input.GetMouseButtonUp (0)) {
			mouseLeftButtonDown = false;
		}
	}

	public bool isMouseLeftButtonDownJust() {
		return mouseLeftButtonDownJust;
	}
}
