/*
 * Moves two player transforms to given positions and runs a scene swap. After showTime seconds it
 * hides one object and shows another, then after five more seconds reports success through
 * LevelManager's static instance.
 */
using UnityEngine;
using System.Collections;

public class SetPos : MonoBehaviour {

	public Transform Player1;
	public Transform Player2;
	public GameObject HideScene1;
	public GameObject ShowScene2;
	public float showTime;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetP1(Transform pos) {
		Player1.position = pos.position;

	}

	public void SetP2(Transform pos) {
		Player2.position = pos.position;

	}

	IEnumerator Wait_Scene() {
		yield return new WaitForSeconds (showTime);
		HideScene1.SetActive (false);
		ShowScene2.SetActive (true); 
		yield return new WaitForSeconds (5f);
		LevelManager.ins.LevelUp (true);

	}

	public void ShowScene() {

		StartCoroutine ("Wait_Scene");
	}

}
