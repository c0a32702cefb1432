/*
 * Moves the pet that follows the cat and lets it collect pickups. Each frame the pet normally
 * snaps to a spot 1.2 units behind the cat, raised 0.8 unless the cat is sliding on the ground.
 * When createItem is set, the pet first flies to a point fixed in Start and asks CreateItemManager
 * for an item there. It then flies back to the follow spot before clearing the flags. Touching a
 * score or coin line credits the cat's counters and ReportData, and the other public methods fire
 * Animator triggers.
 */
using UnityEngine;

public class PetAction : MonoBehaviour
{
	private GameObject Cat;
	private GameObject Pet;


	private CreateItemManager mCreateItemManager;

	private CatAction myCat;
	private GainManager mGainManager;
	public int ID;
	public bool createItem;
	public bool isTarget ;
	private Animator anim;
	/// <summary>
	/// Units per frame for MoveTowards; movement is not scaled by frame time.
	/// </summary>
	private float createMoveSpeed = 0.3f;
	private Vector3 targetV;
	private Vector3 originV;

	public float createItemPro;

	public int createItemID_1;
	public int createItemID_2;

		
	void Start ()
	{
		Cat = GameObject.Find ("player");
		Pet = GameObject.Find ("pet");

		mCreateItemManager = GameObject.Find ("createItem").GetComponent<CreateItemManager> ();
		
		myCat = Cat.GetComponent<CatAction> ();


		anim = GetComponent<Animator> ();
		mGainManager = GameObject.Find("gainObject").GetComponent<GainManager>();

		// Item drop point, computed once: 6 units ahead of the cat's starting x, at the pet's
		// starting height.
		targetV = new Vector3 (Cat.transform.position.x + 6,Pet.transform.position.y,Cat.transform.position.z);


	}
	
	void Update ()
	{
		// With the game paused or the gain speed at zero the pet just snaps to the follow spot,
		// and the createItem/isTarget flags stay as they are.
		if (myCat.isPause || mGainManager.getSpeed() == 0) {
			if (myCat.grounded) {
				if (myCat.isSlide) {
					Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y ,
					                                      Cat.transform.position.z);
				}
				else
					Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y + ( 0.8f) ,
					                                      Cat.transform.position.z);
			}
			else
			Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y + (0.8f) ,
			                                      Cat.transform.position.z);
			
		} else {
			if (createItem) {
				if (isTarget) {
					if (myCat.grounded) {
						if (myCat.isSlide) {
							
							// Return flight ends when the pet lands exactly on the follow spot,
							// which MoveTowards reaches once the spot is within one step.
							Pet.transform.position = Vector3.MoveTowards (Pet.transform.position,
							                                              new Vector3 (Cat.transform.position.x - 1.2f,  Cat.transform.position.y,
							             Cat.transform.position.z), createMoveSpeed);
							if (Pet.transform.position == new Vector3 (Cat.transform.position.x - 1.2f, 
							                                           Cat.transform.position.y ,
							            Cat.transform.position.z)) {
								createItem = false;
								isTarget = false;
							}
						}
						else
						{
						
							Pet.transform.position =  Vector3.MoveTowards (Pet.transform.position,
							                                               new Vector3 (Cat.transform.position.x - 1.2f,  Cat.transform.position.y + (0.8f),
							             Cat.transform.position.z), createMoveSpeed);
							if (Pet.transform.position == new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y + ( 0.8f),
							            Cat.transform.position.z)) {
								createItem = false;
								isTarget = false;
							}
						}
					}
					else
					{
						// In the air the return flight uses half the speed, 0.15 per frame.
						Pet.transform.position = Vector3.MoveTowards (Pet.transform.position,
						                                              new Vector3 (Cat.transform.position.x - 1.2f, 
						             Cat.transform.position.y  + (0.8f),
						             Cat.transform.position.z), 0.15f);
						if (Pet.transform.position == new Vector3 (Cat.transform.position.x - 1.2f, 
						                                           Cat.transform.position.y+(0.8f),
						            Cat.transform.position.z)) {
							createItem = false;
							isTarget = false;
						}										
						
					}
				} else {		
					Pet.transform.position = Vector3.MoveTowards (Pet.transform.position,targetV, createMoveSpeed);
					
					// MoveTowards lands exactly on targetV on its last step, so the exact
					// comparison ends the outward flight; isTarget then makes the following frames
					// fly back.
					if(Pet.transform.position.x == targetV.x)
					{
						if(Pet.transform.position.y == targetV.y)
						{
							isTarget = true;
							
							// Integer roll from 0 to 99.
							int roll = Random.Range(0,100);
							//有生成第二种道具的概率
							if(createItemPro > 0f)
							{								
								//如果中签
								if(roll > 100f - (createItemPro*100f))
								{
									mCreateItemManager.generate(createItemID_2);										
								}else
								{
									mCreateItemManager.generate(createItemID_1);		
								}
								
							}else
							{
								mCreateItemManager.generate(createItemID_1);	
							}	
						}
					}
				}
			} else {
				if (myCat.grounded) {
					if (myCat.isSlide) {
						Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y,
						                                      Cat.transform.position.z);
					}
					else
					Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y + (0.8f),
					                                      Cat.transform.position.z);			
				}
				else			
				Pet.transform.position = new Vector3 (Cat.transform.position.x - 1.2f, Cat.transform.position.y + (0.8f),
				                                      Cat.transform.position.z);
			}
		}
		
	}

	public void Fly ()
	{
		
		anim.SetTrigger ("Fly");
	}

	public void Run()
	{		
		// Triggered only when layer 0 is not already in pet_run, so repeated calls do not restart
		// the animation.
		if(!anim.GetCurrentAnimatorStateInfo(0).IsName("pet_run"))
		anim.SetTrigger("Run");
	}

	public void Rocket ()
	{
		if(!anim.GetCurrentAnimatorStateInfo(0).IsName("pet_rocket"))
		anim.SetTrigger ("Rocket");
	}
	
	public void Die ()
	{
		anim.SetTrigger ("Die");
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		// Objects whose name contains line are expected to carry a GainUnit.
		if (col.gameObject.name.Contains ("line")) {			
			GainUnit unit = col.gameObject.GetComponent<GainUnit>();						
			if (unit.isScore) {				
				// A unit already marked as eaten is not credited again.
				if (unit.isEat)
					return;
				unit.isEat = true;
				Debug.Log ("Pet eat Score");
				myCat.scoreCount += unit.score;
				Singleton<ReportData>.Instance.score_normal++;
				
				// A score of 5 also counts toward stageItemCount.
				if(unit.score == 5)
				{
					//记录当前场景的金色星星吃的数量
					myCat.stageItemCount ++;
				}
				
				myCat.showScore ();
				
				StartCoroutine(myCat.eatEffect (unit.score, col.gameObject));
				myCat.audio.PlayOneShot(myCat.scoreAudioClip, 1f);
			} else if (unit.isCoin) {				
				if (unit.isEat)
					return;
				unit.isEat = true;
				Debug.Log ("Pet eat Coin");
				myCat.coinCount += unit.coin;
				Singleton<ReportData>.Instance.coin_normal++;
				myCat.showCoin ();
				
				StartCoroutine(myCat.eatEffect (unit.coin, col.gameObject));
				myCat.audio.PlayOneShot(myCat.coinAudioClip);

			}
		}
	}
}
