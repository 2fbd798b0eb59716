/*
 * Sets the attached UIScrollBar's value to 0 once, at Start.
 */
using UnityEngine;

public class UIForceScrollBarTop : MonoBehaviour
{
		private void Start ()
	{
		UIScrollBar myScroll = (UIScrollBar) gameObject.GetComponent("UIScrollBar");
		myScroll.value = 0.0f;
	}
	private void Update ()
	{
	}
}
