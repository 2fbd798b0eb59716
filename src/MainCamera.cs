using UnityEngine;

public class MainCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		initCam();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void initCam() {
		float width = Screen.width;
		float height = Screen.height;
		float ratio = width / height;

		// Makes the visible width always 1 unit. Example: 1080×1920 gives a ratio of 0.5625 and a
		// size of 0.889, and 2 × 0.889 × 0.5625 = 1.
		float orthSize = (1f/(ratio*2f));
		Camera cam = (Camera) GetComponent("Camera");
		cam.orthographicSize = orthSize;
		
	}
}
