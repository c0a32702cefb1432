/*
 * Each frame, moves the object along x toward moveTarget.x by moveSpeed, then snaps it back to
 * defaultTarget.x on arrival, looping the scroll. y stays fixed, z is set to 1, and speed is 0
 * until setSpeed.
 */
using UnityEngine;

public class BgNear : MonoBehaviour {

	public Vector3 moveTarget;
	public Vector3 defaultTarget;
	private float moveSpeed;
	
	void Start () {
		this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,1);
	}
	
	void Update () {
		this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(moveTarget.x,this.transform.position.y,this.transform.position.z), moveSpeed);
		if(this.transform.position.x == moveTarget.x)
		{
			this.transform.position = new Vector3(defaultTarget.x,this.transform.position.y,this.transform.position.z);
		}
	}
	
	public void setSpeed(float _moveSpeed)
	{
		moveSpeed = _moveSpeed;
	}
}
