using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Playback direction affects the way the event notifications get triggered.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign follows playback: negative for reverse, positive for forward, zero for toggle.
		/// </summary>
		Reverse = -1,
		Toggle  =  0,
		Forward =  1,
	};

	/// <summary>
	/// When to enable the target object.
	/// </summary>

	public enum EnableCondition
	{
        /// <summary>
        /// Zero means the tween does not decide whether to enable the object.
        /// </summary>
        DoNothing = 0,                      // Do not prevent UITweener from enabling.
		EnableThenPlay = 1,					// Tween avtivates the object, so it's no longer disabled.
	};

	/// <summary>
	/// When to disable the target object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Each sign matches Direction, so a condition has the same value as the direction it
		/// disables after.
		/// </summary>
		DisableAfterReverse = -1,			// Disable the object if the UITweener is playing in reverse.
		DoNotDisable		=  0,			// Do not prevent UITweener from disabling.
		DisableAfterForward =  1,			// Disable the object if the UITweener is playing forward.
	};
}
