/*
 * While isHeaven is set, fades a child sprite in and then out as a background effect: alpha first
 * climbs slowly to 1, then drops to 0.8, and the renderer is hidden. setBg arms or clears that
 * cycle.
 */
using UnityEngine;

public class HeavenEffectManager:MonoBehaviour
{
	public bool isHeaven;
	private Sprite bgSprite;
	public int changeCount;
	// Use this for initialization
	void Start ()
	{
		transform.GetComponentInChildren<SpriteRenderer> ().enabled = false;
	}
	
	void changeBg ()
	{
		// Phase 0 adds 0.0001 alpha per frame, so rising from 0.8 to 1 takes 2000 frames. Phase 1
		// removes 0.008 per frame, which is 25 frames from 1 down to 0.8.
		if (transform.GetComponentInChildren<SpriteRenderer> ().color.a < 1f && changeCount == 0) {
			transform.GetComponentInChildren<SpriteRenderer> ().color = transform.GetComponentInChildren<SpriteRenderer> ().color + new Color (0, 0, 0, 0.0001f);
		} else
		{
			changeCount = 1;
			if (transform.GetComponentInChildren<SpriteRenderer> ().color.a > 0.8f) {
				transform.GetComponentInChildren<SpriteRenderer> ().color = transform.GetComponentInChildren<SpriteRenderer> ().color - new Color (0, 0, 0, 0.008f);
			} else {
				transform.GetComponentInChildren<SpriteRenderer> ().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// The parameter shadows the public isHeaven field and does not set it; Update is driven by the
	/// field.
	/// </summary>
	public void setBg (bool isHeaven)
	{
		if (isHeaven) {
			changeCount = 0;
			transform.GetComponentInChildren<SpriteRenderer> ().enabled = true;
		} else {
			transform.GetComponentInChildren<SpriteRenderer> ().enabled = false;
			transform.GetComponentInChildren<SpriteRenderer> ().color = new Color (255f, 255f, 255f, 1f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isHeaven) {
			changeBg ();
		} else {
			
		}
	}
	
}
