/*
 * Opens and closes this object's UIWidget twice through MenuManager shortly after startup, and
 * keeps the linked scroll view and scroll bar inactive until two seconds have passed. Each
 * countdown fires once, when it first reaches zero or below.
 */
using UnityEngine;

public class UIPrecacheTweens : MonoBehaviour
{
	private float startTimer1;
	private float startTimer2;
	private float startTimer3;
	private float startTimer4;
	private float startTimer5;

	public UIScrollView scrollview;
	public UIScrollBar scrollbar;
	
	private UIWidget _widget;

		private void Awake ()
	{
		// getRand adds 0 to 0.299 s, so the events fall at 0.05–0.349, 0.5–0.799, 1.0–1.299 and
		// 1.5–1.799 s. The order is therefore always open, close, open, close, then the scroll UI
		// at 2.0 s.
		startTimer1 = 0.05f + getRand();
		startTimer2 = 0.5f + getRand();
		startTimer3 = 1.0f + getRand();
		startTimer4 = 1.5f + getRand();
		startTimer5 = 2.0f;
		
		_widget = (UIWidget) gameObject.GetComponent("UIWidget");
	}
	
		private void Start ()
	{
		enableScrollUI(false);
	}
	
		private void Update ()
	{
		if(startTimer1 > 0)
		{
			startTimer1 -= Time.deltaTime;
			if(startTimer1 <= 0.0f)
			{
				startTimer1 = 0;
				if(_widget != null)
				{
					MenuManager.open(_widget);
				}
			}
		}
		
		if(startTimer2 > 0)
		{
			startTimer2 -= Time.deltaTime;
			// This timer is left below zero, which is enough to stop the countdown, so the close
			// runs once.
			if(startTimer2 <= 0.0f)
			{
				if(_widget != null)
				{
					MenuManager.close(_widget);
				}
			}
		}
		
		if(startTimer3 > 0)
		{
			startTimer3 -= Time.deltaTime;
			if(startTimer3 <= 0.0f)
			{
				startTimer3 = 0;
				if(_widget != null)
				{
					MenuManager.open(_widget);
				}
			}
		}
		
		if(startTimer4 > 0)
		{
			startTimer4 -= Time.deltaTime;
			if(startTimer4 <= 0.0f)
			{
				if(_widget != null)
				{
					MenuManager.close(_widget);
				}
			}
		}

		if(startTimer5 > 0)
		{
			startTimer5 -= Time.deltaTime;
			if(startTimer5 <= 0.0f)
			{
				startTimer5 = 0;
				enableScrollUI(true);
			}
		}
	}
	
	private void enableScrollUI(bool enable)
	{
		if(scrollview != null)
		{
			scrollview.gameObject.SetActive(enable);
		}
		
		if(scrollbar != null)
		{
			scrollbar.gameObject.SetActive(enable);
		}	
	}
	
	private float getRand()
	{
		return Random.Range(0,300) / 1000.0f;
	}
}
