/*
 * Invokes the onStartGame event once, TimeAfterStart seconds after the object starts, so start
 * actions wired in the Inspector run after that delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections.Generic;

public class LevelSetting : MonoBehaviour {

	public UnityEvent onStartGame; 
	public float TimeAfterStart;


	void Start () {
		StartCoroutine ("Wait_Start");

	}

	IEnumerator Wait_Start() {

		yield return new WaitForSeconds (TimeAfterStart);
		onStartGame.Invoke ();


	}

	void Update () {
		
	}
}
