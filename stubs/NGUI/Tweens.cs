// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale): the tween's factor moves with
// Time.deltaTime over its duration, forward to 1 or in reverse to 0, in the direction of NGUI's own
// AnimationOrTween.Direction; on reaching the end the tween stops and calls onFinished.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	private const float duration = 0.25f;
	public System.Action onFinished;

	private Direction _direction = Direction.Forward;

	/// <summary>
	/// 0 at the start of the tween, 1 at its end.
	/// </summary>
	public float tweenFactor { get; set; }

	public void PlayForward()
	{
		play(Direction.Forward);
	}

	public void PlayReverse()
	{
		play(Direction.Reverse);
	}

	/// <summary>
	/// The tween moves at once by this frame's delta, so a popup just opened is no longer closed.
	/// </summary>
	private void play(Direction direction)
	{
		_direction = direction;
		enabled = true;
		Update();
	}

	private void Update()
	{
		float factor = tweenFactor + (int)_direction * Time.deltaTime / duration;
		tweenFactor = factor < 0f ? 0f : factor > 1f ? 1f : factor;
		apply();
		if (tweenFactor == (_direction == Direction.Forward ? 1f : 0f))
		{
			enabled = false;
			onFinished?.Invoke();
		}
	}

	protected abstract void apply();
}

/// <summary>
/// The widget's alpha, from 0 at the start to 1 at the end.
/// </summary>
public class TweenAlpha : UITweener
{
	public float value => tweenFactor;

	protected override void apply()
	{
	}
}

public class TweenScale : UITweener
{
	protected override void apply()
	{
		transform.localScale = new Vector3(tweenFactor, tweenFactor, 1f);
	}
}
