using UnityEngine;

public class RotateTo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
        // Turns the object to face the main camera, keeping the camera's up direction.
        transform.rotation = Quaternion.LookRotation(-Camera.main.transform.forward, Camera.main.transform.up);

        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
	
	// Update is called once per frame
	void Update () {


    }
}
