/*
 * Shows a trophy for one second. show activates the object, marks it used, plays its alpha and
 * scale tweens forward and plays the bonus sound; Update counts _timer down and plays the tweens
 * in reverse when it runs out. Only init clears the used flag. The object needs TweenAlpha and
 * TweenScale components, since they are looked up by name.
 */
using UnityEngine;

public class Trophy : MonoBehaviour {
	
	private float _timer;
	private bool _used;

	public AudioSource bonus_sound;
	
	public bool isAlreadyUsed ()
	{
		return _used;
	}

	public void init ()
	{
		_used = false;
	}

	public void show()
	{
		gameObject.SetActive (true);
		_used = true;

		//reset and play anims
		TweenAlpha ta = (TweenAlpha) gameObject.GetComponent ("TweenAlpha");
		ta.PlayForward ();
		TweenScale ts = (TweenScale) gameObject.GetComponent ("TweenScale");
		ts.PlayForward ();

		_timer = 1;

		bonus_sound.Play ();
	}
		
	private void hide()
	{		
		//reverse play anims
		TweenAlpha ta = (TweenAlpha) gameObject.GetComponent ("TweenAlpha");
		ta.PlayReverse ();
		TweenScale ts = (TweenScale) gameObject.GetComponent ("TweenScale");
		ts.PlayReverse ();
	}

	void Update ()
	{
		//show / hide time
		if (_timer > 0) {
			_timer -= Time.deltaTime;
			if (_timer <= 0) {
				_timer = 0;
				hide ();		
			}
		}
	}
}
