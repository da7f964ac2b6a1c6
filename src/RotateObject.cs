using UnityEngine;

public class RotateObject : MonoBehaviour {

	public int time = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotate takes degrees, so time is degrees per second about the down axis. The default of
		// 10 gives 10 degrees each second.
		transform.Rotate(Vector3.down * Time.deltaTime * time);
	}
}
