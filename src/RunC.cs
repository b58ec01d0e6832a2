/*
 * While P_Run is set, a navigation agent moves the character toward WayPoint, and the Run
 * animation is replayed each frame. Touching an object tagged Boss stops it, clears its path,
 * plays Cheer and turns it around.
 */
using UnityEngine;

public class RunC : MonoBehaviour {

	Animator anim;
	UnityEngine.AI.NavMeshAgent agent;
	public Transform WayPoint;
	public bool P_Run;

	// Use this for initialization
	void Start () {
		agent = GetComponent <UnityEngine.AI.NavMeshAgent>();
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		if (P_Run == true) {
			agent.SetDestination (WayPoint.position);
			anim.Play ("Run");
		}
	}

	void OnTriggerEnter(Collider Other) {
		if (Other.gameObject.tag == "Boss") {
			P_Run = false;
			agent.ResetPath ();
			anim.Play ("Cheer");
			transform.Rotate (0, -180, 0);
		}

	}

}
