using UnityEngine;

public class musicManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the music playing across scenes. Home finds it by the name MusicManager.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
