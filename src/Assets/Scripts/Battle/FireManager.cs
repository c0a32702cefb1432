/*
 * Draws the rocket's flame trail. While firing, a fire sprite is dropped every 0.1 s at 0.6 left
 * of and 0.2 below the chosen cat. Update slides every fire left by the rocket speed each frame
 * and destroys it past x = -6. Calling readyFire again only changes the cat or the speed and does
 * not start a second spawn loop. finishFire stops spawning and destroys every fire, and both
 * spawning and movement wait while GainManager's speed is 0.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 火箭的火焰: 火箭時貓咪身後噴出火焰, 火焰以火箭的速度往後退
/// </summary>
public class FireManager : MonoBehaviour
{
	private GameObject Player;
	private GainManager mGainManager;
	private Sprite fireSprite;
	private float speed;
	private bool isFire;
	private List<GameObject> fires = new List<GameObject>();

	void Start ()
	{
		mGainManager = GameObject.Find ("gainObject").GetComponent<GainManager> ();
		fireSprite = Resources.Load<Sprite> ("effect/effect_fire");
	}

	public void readyFire (int catIndex, float speed)
	{
		Player = GameObject.Find ("Player" + catIndex);
		this.speed = speed;
		if (!isFire) {
			isFire = true;
			InvokeRepeating ("createFire", 0, 0.1f);
		}
	}

	public void finishFire ()
	{
		isFire = false;
		CancelInvoke ("createFire");
		foreach (GameObject fire in fires) {
			Destroy (fire);
		}
		fires.Clear ();
	}

	void createFire ()
	{
		if (mGainManager.getSpeed () == 0) {
			return;
		}
		GameObject fire = new GameObject ("fire_" + fires.Count);
		fire.AddComponent<SpriteRenderer> ().sprite = fireSprite;
		fire.transform.parent = transform;
		fire.transform.position = new Vector3 (Player.transform.position.x - 0.6f, Player.transform.position.y - 0.2f, Player.transform.position.z);
		fires.Add (fire);
	}

	void Update ()
	{
		//暫停時火焰不動
		if (mGainManager.getSpeed () == 0) {
			return;
		}
		for (int i = fires.Count - 1; i >= 0; i--) {
			fires [i].transform.position = fires [i].transform.position - new Vector3 (speed, 0, 0);
			if (fires [i].transform.position.x < -6) {
				Destroy (fires [i]);
				fires.RemoveAt (i);
			}
		}
	}
}
