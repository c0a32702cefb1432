using UnityEngine;

public class BossBoxAction : MonoBehaviour {


	private Animator anim;
	private GameObject Boss;

	// Use this for initialization
	void Start () {
		// Needs a parent; its Animator is used.
		anim = transform.parent.GetComponent<Animator>();
		// Null when no active object is tagged "boss".
		Boss = GameObject.FindWithTag ("boss");
	}
	
	// Update is called once per frame
	void Update () {

	}


	void OnTriggerEnter2D(Collider2D col){

	}
}
