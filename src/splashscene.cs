using UnityEngine;
using StartApp;

public class splashscene : MonoBehaviour {


	// Use this for initialization
	void Start () {

		// Shows the StartApp splash ad as soon as this scene starts.
		StartAppWrapper.showSplash();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
