using UnityEngine;

public class SortingLayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Within the same sorting layer, a renderer with a higher order draws on top of one with a
		// lower order.
		GetComponent<Renderer> ().sortingOrder = 26;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
