/*
 * Runs the heaven stage's ball collection and color attacks. Start caches the seven ball
 * transforms and nine attack effect objects, and hides the effects. checkAttack counts hits per
 * color and calls triggerAttack, which shows that color's effect for 3 seconds through a per-color
 * coroutine. Meanwhile Update keeps parts of effects 4, 6 and 7 at the cat's height.
 * showBallAndcheckHeaven reveals collected balls, bumps ReportData counters and reports when all
 * seven are shown; resetBall clears them for the next round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeavenManager : MonoBehaviour
{
	/// <summary>
	/// Hits per color, indexed num-1 for colors 1 to 7.
	/// </summary>
	private int[] colorAttackSum = new int[7]{0,0,0,0,0,0,0};
	
	private int ballSum;
	
	private int redAttackSum;
	private int orangeAttackSum;
	private int yellowAttackSum;
	private int greenAttackSum;
	private int blueAttackSum;
	private int indigoAttackSum;
	private int purpleAttackSum;
	
	//获取球的引用
	private Transform[] ball =new Transform[7];
	private GameObject Cat;
	private CatAction myCat;
	
	/// <summary>
	/// Slots 0-6 hold attack_effect_1..7; slot 7 holds attack_effect_1_1 and slot 8 holds
	/// attack_effect_5_1, which switch on and off with colors 1 and 5.
	/// </summary>
	private GameObject[] attackEffect = new GameObject[9];
	/// <summary>
	/// Running hide coroutine per color, kept so that a new trigger can stop it.
	/// </summary>
	private IEnumerator[] attackTimers = new IEnumerator[7];

	// Use this for initialization
	void Start ()
	{
		Cat = GameObject.Find ("player");
		myCat = Cat.GetComponent<CatAction> ();
		
		
		for (int i=1; i<=7; i++) {			
			GameObject child = GameObject.Find ("Heaven/Attack/attack_effect_" + i + "/bg");
			
			// The bg child is looked up before its parent is deactivated below, since
			// GameObject.Find only returns active objects.
			child.transform.localScale = new Vector3 (1.2f, 1.2f, 1f);
			attackEffect [i - 1] = GameObject.Find ("Heaven/Attack/attack_effect_" + i);
			attackEffect [i - 1].SetActive (false);
			if (i == 1) {
				attackEffect [7] = GameObject.Find ("Heaven/Attack/attack_effect_" + i + "_1");
				attackEffect [7].SetActive (false);
			}
			if(i == 5)
			{
				attackEffect[8] = GameObject.Find ("Heaven/Attack/attack_effect_" + i + "_1");
				attackEffect [8].SetActive (false);
			}

		}
		
		for (int i=1; i<=7; i++) {		
			//find the ball obj
			ball [i - 1] = transform.Find ("ball_" + i);

		}
		
		
	}
	// Update is called once per frame
	void Update ()
	{
		// These lookups run only while the effect is active, because GameObject.Find cannot see
		// inactive objects.
		if (attackEffect [3].activeSelf) {
			GameObject effect = GameObject.Find ("Heaven/Attack/attack_effect_4/effect1");
			effect.transform.position = new Vector3 (effect.transform.position.x, Cat.transform.position.y, effect.transform.position.z);
		}
		if (attackEffect [5].activeSelf) {
			GameObject effect = GameObject.Find ("Heaven/Attack/attack_effect_6/effect1");
			effect.transform.position = new Vector3 (effect.transform.position.x, Cat.transform.position.y, effect.transform.position.z);
		}
		if (attackEffect [6].activeSelf) {
			GameObject effect = GameObject.Find ("Heaven/Attack/attack_effect_7/effect1");
			effect.transform.position = new Vector3 (effect.transform.position.x, Cat.transform.position.y, effect.transform.position.z);
			GameObject effect2 = GameObject.Find ("Heaven/Attack/attack_effect_7/effect2");
			effect2.transform.position = new Vector3 (effect2.transform.position.x, Cat.transform.position.y, effect2.transform.position.z);
			GameObject effect3 = GameObject.Find ("Heaven/Attack/attack_effect_7/effect3");
			effect3.transform.position = new Vector3 (effect3.transform.position.x, Cat.transform.position.y, effect3.transform.position.z);
		}
	}
	
	public void checkAttack (int num, bool isBigBall)
	{
		colorAttackSum [num - 1]++;
		
		// Example: the fifth small ball of color 3 triggers and resets its count; a big ball
		// triggers at once and also resets it.
		if (colorAttackSum [num - 1] == 5 || isBigBall) {
			colorAttackSum [num - 1] = 0;
			triggerAttack (num);
		}
		
	}
	
	public void triggerAttack (int num)
	{
		Debug.Log ("trigger" + num + "attack");
		attackEffect [num - 1].SetActive (true);
		if (num == 1) {
			attackEffect [7].SetActive (true);
		}
		if(num ==5)
		{
			attackEffect [8].SetActive (true);
		}
		// Stopping the previous timer means a retrigger within 3 seconds keeps the effect on for a
		// full 3 seconds from now, instead of hiding it at the old deadline.
		if (attackTimers [num - 1] != null) StopCoroutine (attackTimers [num - 1]);
		attackTimers [num - 1] = attackTimer (num);
		StartCoroutine (attackTimers [num - 1]);
	}
	
	private IEnumerator attackTimer (int index)
	{
		yield return new WaitForSeconds (3);
		attackEffect [index - 1].SetActive (false);
		if (index == 1) {
			attackEffect [7].SetActive (false);
		}
		if(index == 5)
		{
			attackEffect[8].SetActive(false);
		}
		
	}
	
	public bool showBallAndcheckHeaven (int num)
	{	
		// 8 acts as an instant completion: all balls are shown and true is returned without
		// changing ballSum.
		if(num == 8)
		{
			Singleton<ReportData>.Instance.heaven ++;
			Singleton<ReportData>.Instance.goheaven ++;
			showAllBall ();
			return true;
		}
		
		// A ball counts only the first time it is shown; an already visible ball returns false.
		if (!ball [num - 1].FindChild ("ball").GetComponent<SpriteRenderer>().enabled) {
			
			if (num == 1) Singleton<ReportData>.Instance.ball1 ++;
			if (num == 2) Singleton<ReportData>.Instance.ball2 ++;
			if (num == 3) Singleton<ReportData>.Instance.ball3 ++;
			if (num == 4) Singleton<ReportData>.Instance.ball4 ++;
			if (num == 5) Singleton<ReportData>.Instance.ball5 ++;
			if (num == 6) Singleton<ReportData>.Instance.ball6 ++;
			if (num == 7) Singleton<ReportData>.Instance.ball7 ++;
			
			ball [num - 1].FindChild ("ball").GetComponent<SpriteRenderer>().enabled = true;
			
			ballSum++;
		}else
		{
			return false;
		}
		
		// ballSum grows only on newly shown balls, so it reaches 7 at most once per round until
		// resetBall.
		if (ballSum == 7) {
			Singleton<ReportData>.Instance.goheaven ++;
			return true;
		}
		
		return false;
	}
	
	public void showAllBall ( )
	{
		for (int i =1; i<=7; i++) {
			ball [i - 1].FindChild ("ball").GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	public void resetBall ()
	{
		for (int i =1; i<=7; i++) {
			ball [i - 1].FindChild ("ball").GetComponent<SpriteRenderer>().enabled = false;
		}
		ballSum = 0;
	}

}
