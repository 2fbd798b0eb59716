/*
 * Recomputes the attached UIRoot's manualHeight every frame from the screen's aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class UIRootAdjustment : MonoBehaviour
{
	public int targetWidth = 1000;
	
	// reference to the attached UIRoot component
	private UIRoot mRoot ;
	
		private void Awake ()
	{
		mRoot = GetComponent<UIRoot>() ;
	}
	
		private void Update ()
	{
		// Landscape uses targetWidth as the height. Portrait and square screens scale it by
		// height/width, so 1080x1920 gives 1000 × 1.778 ≈ 1778.
		if (Screen.width > Screen.height)
			mRoot.manualHeight = targetWidth ;
		else
			mRoot.manualHeight = Mathf.RoundToInt(targetWidth * ((float)Screen.height / (float)Screen.width)) ;
	}
}
