/*
 * Slides a mid-background tile toward moveTarget.x by moveSpeed each frame and wraps it to
 * defaultTarget.x on arrival. In continuous stages it then asks the BgMidManager on "bg_mid" to
 * set the background for its slot.
 */
using UnityEngine;

public class BgMid : MonoBehaviour {
	
	public Vector3 moveTarget;
	public Vector3 defaultTarget;
	private float moveSpeed;
	private BgMidManager mBgMidManager;

	// Use this for initialization
	void Start () {
		mBgMidManager = GameObject.Find("bg_mid").GetComponent<BgMidManager>();
		transform.position = new Vector3(transform.position.x,transform.position.y,1);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (moveTarget.x, transform.position.y, transform.position.z), moveSpeed);
		if (transform.position.x == moveTarget.x) {
			transform.position = new Vector3(defaultTarget.x,transform.position.y, transform.position.z);
			if(Singleton<StageData>.Instance.isContinuous ){
				// Tiles whose name contains "0" map to slot 0; all others map to slot 1.
				if(name.Contains("0")){
					mBgMidManager.setBg(0);
				}else{
					mBgMidManager.setBg(1);
				}
			}
		}
	}

	public void setSpeed(float _moveSpeed){
		moveSpeed = _moveSpeed;
	}	
}
