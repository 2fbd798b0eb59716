/*
 * Shows the title label 0.1 s after Start and, after 3 s, closes this object's own UIWidget
 * through MenuManager.
 */
using UnityEngine;

public class UIStartBS : MonoBehaviour
{
	public UILabel title;
	
	private float startTimer1;
	private float startTimer2;
	
	private void Start ()
	{
		startTimer1 = 0.1f;
		startTimer2 = 3.0f;
	}
	
	private void Update ()
	{
		if(startTimer1 > 0)
		{
			startTimer1 -= Time.deltaTime;
			if(startTimer1 <= 0.0f)
			{
				startTimer1 = 0;
				title.gameObject.SetActive(true);
			}
		}
		
		if(startTimer2 > 0)
		{
			startTimer2 -= Time.deltaTime;
			// startTimer2 is left below zero, which ends the countdown so the close happens once.
			if(startTimer2 <= 0.0f)
			{
				MenuManager.close((UIWidget) gameObject.GetComponent("UIWidget"));
			}
		}
	}
}
