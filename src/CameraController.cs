/*
 * At startup, picks the auto-scale mode for the first resolution override of the tk2dCamera.
 * FitHeight is used when the camera's pixel aspect reaches the threshold, and FitWidth otherwise.
 */
using UnityEngine;


public class CameraController : MonoBehaviour {
	
	public static CameraController instance;
	
	private tk2dCamera mainCamera;
	
	void Awake ()
	{			
		float aspectThreshold = 2f/3f;
        // The threshold is 2/3 in portrait and 1.5 in landscape.
        if (Screen.width > Screen.height)
            aspectThreshold = 1.5f;
		
		mainCamera = gameObject.GetComponent<tk2dCamera> ();
		
		if (camera.pixelWidth / camera.pixelHeight >= aspectThreshold) {
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		} else {
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
		
	}
	
	// Use this for initialization
	void Start ()
	{		

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
