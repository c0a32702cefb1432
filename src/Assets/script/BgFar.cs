/*
 * Slides a far-background tile toward moveTarget.x by moveSpeed each frame and snaps it to
 * defaultTarget.x on arrival, so two tiles can loop.
 */
using UnityEngine;

public class BgFar : MonoBehaviour {
	public Vector3 moveTarget;
	public Vector3 defaultTarget;
	private float moveSpeed;
	
	
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(transform.position.x,transform.position.y,1);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (moveTarget.x, transform.position.y, transform.position.z), moveSpeed);
		// MoveTowards never overshoots, so the exact match is reached on the last step.
		if (transform.position.x == moveTarget.x) {
			transform.position = new Vector3(defaultTarget.x,transform.position.y, transform.position.z);
		}
	}
	
	public void setSpeed(float _moveSpeed){
		moveSpeed = _moveSpeed;
	}
}
