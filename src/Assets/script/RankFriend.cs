/*
 * Shows a friend's head that slides in from the right at the cat's speed, or gets kicked up and
 * away when isCollide is set. Either way, reaching the end parks it off screen at x = 7 and calls
 * getFriendScore on Player1's CatAction.
 */
using UnityEngine;

public class RankFriend:MonoBehaviour
{

	private SpriteRenderer friendImage;
	private GameObject player;
	public bool isCollide;
	public bool isShow;
	/// <summary>
	/// Heads park at x = 7, and a passing head exits at x = -7.
	/// </summary>
	private float KICK_X = 7;
	private CatAction myCat;
	public int friendID;
	private string friendName;
	private GameObject addScore;
	// Use this for initialization
	void Awake ()
	{
		player = GameObject.Find ("Player1");
		friendImage = GameObject.Find ("Rank/Friend").GetComponent<SpriteRenderer> ();
		myCat = GameObject.Find ("Player1/player").GetComponent<CatAction> ();
		addScore = GameObject.Find("addScore");
		addScore.SetActive(false);
	}
	public void setHeadImage (Texture2D headimage,string SocialType,bool isMe,int CatID,string friendname)
	{
		friendID = CatID;
		friendName = friendname;

		// CatID is 1-based, so CatID 1 uses friendCat[0].
		friendImage.sprite = Singleton<ResourceManager>.Instance.friendCat[CatID-1];
			
	}
	public void setCollideHeadImage (int CatID)
	{
		friendImage.sprite = Singleton<ResourceManager>.Instance.kickfriendCat[CatID-1];

	}
	public void showImage ()
	{
		isShow = true;
	}
	// Update is called once per frame
	void Update ()
	{

		//移动飞出去的头像到吉祥物负上位置
		addScore.transform.position = new Vector3(transform.position.x-0.8f,transform.position.y,transform.position.z);
		// addScore follows the head even while paused; everything below this stops.
		if(myCat.isPause)
			return;
		
		if(isCollide)
		{
			addScore.SetActive(true);

			setCollideHeadImage(friendID);
			
			// The kick moves 0.1 units per frame toward (7, 5) while spinning.
			transform.position = Vector3.MoveTowards (transform.position,new Vector3(KICK_X,5,transform.position.z), 0.1f);
			
			transform.Rotate(new Vector3(0,0,transform.rotation.z - 10f));
			if(transform.position.x >= KICK_X)
			{
				addScore.SetActive(false);

				transform.position = new Vector3(KICK_X,-1.5f,transform.position.z);
				friendImage.transform.rotation = Quaternion.identity;
				friendImage.transform.localScale = new Vector3(1f,1f,0f);
				isShow = false;
				isCollide = false;
				myCat.getFriendScore();

			}
		}else if (isShow)
		{
			addScore.SetActive(false);
			friendImage.transform.rotation = Quaternion.identity;
			if (!(myCat.isDie || myCat.isPause || myCat.isPass))
				transform.position = Vector3.MoveTowards (transform.position,new Vector3(-KICK_X,-1.5f,player.transform.position.z), myCat.getSpeed());
			// The exact comparison works because MoveTowards lands exactly on the target x of -7.
			if(transform.position.x == -KICK_X)
			{
				isShow = false;
				myCat.getFriendScore();
			}
				
		}else{
			addScore.SetActive(false);
			transform.position = new Vector3(KICK_X,-1.5f,transform.position.z);
		}
		
		
	}
	
	
	
}
