using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 寵物生出的道具, 和活動收集品: 在前方生成道具, 跟著場景速度往後退
/// </summary>
public class CreateItemManager : MonoBehaviour
{
	private GameObject Pet;
	private GainManager mGainManager;
	private List<GameObject> items = new List<GameObject>();

	void Start ()
	{
		Pet = GameObject.Find ("pet");
		mGainManager = GameObject.Find ("gainObject").GetComponent<GainManager> ();
		//活動收集品, 每秒依機率出現
		if (Singleton<GameData>.Instance.hasCollectActivity) {
			InvokeRepeating ("createCollect", 1, 1);
		}
	}

	/// <summary>
	/// 寵物的位置生成道具 (ConstantEnum 的編號)
	/// </summary>
	public void generate (int itemId)
	{
		create (itemId, Pet.transform.position);
	}

	public void cancelcreateCollect ()
	{
		CancelInvoke ("createCollect");
	}

	void createCollect ()
	{
		if (mGainManager.getSpeed () > 0 && Random.Range (0f, 1f) < Singleton<GameData>.Instance.CollectPro) {
			create ((int)ConstantEnum.COLLECT.X1, new Vector3 (6, Pet.transform.position.y, 0));
		}
	}

	void create (int itemId, Vector3 position)
	{
		if (itemId == (int)ConstantEnum.ToolEnum.RANDOM) {
			itemId = Random.Range ((int)ConstantEnum.ToolEnum.HP_SMALL, (int)ConstantEnum.ToolEnum.RANDOM);
		}
		GameObject item = new GameObject ("createline_" + itemId);
		SpriteRenderer sprite = item.AddComponent<SpriteRenderer> ();
		item.AddComponent<BoxCollider2D> ().isTrigger = true;
		GainUnit unit = item.AddComponent<GainUnit> ();
		unit.restAllValue ();
		ResourceManager res = Singleton<ResourceManager>.Instance;
		switch (itemId) {
		case (int)ConstantEnum.ScoreEnum.SS:
			unit.isScore = true; unit.score = 5; sprite.sprite = res.scorescenceSprite; break;
		case (int)ConstantEnum.ScoreEnum.S1:
			unit.isScore = true; unit.score = 1; sprite.sprite = res.score1Sprite; break;
		case (int)ConstantEnum.ScoreEnum.S2:
			unit.isScore = true; unit.score = 2; sprite.sprite = res.score2Sprite; break;
		case (int)ConstantEnum.ScoreEnum.S3:
		case (int)ConstantEnum.ToolEnum.SCORE_BIG:
			unit.isScore = true; unit.score = 3; sprite.sprite = res.score3Sprite; break;
		case (int)ConstantEnum.CoinEnum.C1:
			unit.isCoin = true; unit.coin = 1; sprite.sprite = res.coin1Sprite; break;
		case (int)ConstantEnum.CoinEnum.C2:
		case (int)ConstantEnum.CoinEnum.BIG_COIN:
		case (int)ConstantEnum.ToolEnum.COIN_BIG:
			unit.isCoin = true; unit.coin = 2; sprite.sprite = res.coin2Sprite; break;
		case (int)ConstantEnum.CoinEnum.C3:
			unit.isCoin = true; unit.coin = 3; sprite.sprite = res.coin3Sprite; break;
		case (int)ConstantEnum.ToolEnum.HP_SMALL:
			unit.isSmallHP = true; sprite.sprite = res.hpSprite; break;
		case (int)ConstantEnum.ToolEnum.HP_BIG:
			unit.isBigHP = true; sprite.sprite = res.hpBigSprite; break;
		case (int)ConstantEnum.ToolEnum.BIG:
			unit.isBig = true; sprite.sprite = res.bigSprite; break;
		case (int)ConstantEnum.ToolEnum.ROCKET:
			unit.isRocekt = true; sprite.sprite = res.rocketSprite; break;
		case (int)ConstantEnum.ToolEnum.MAGNETIC:
			unit.isMagnetic = true; sprite.sprite = res.magneticSprite; break;
		case (int)ConstantEnum.ToolEnum.ADD_MONEY:
			unit.isAddMoney = true; sprite.sprite = res.addmoneySprite; break;
		case (int)ConstantEnum.ToolEnum.ADD_SCORE:
			unit.isAddScore = true; sprite.sprite = res.addscoreSprite; break;
		case (int)ConstantEnum.ToolEnum.HEAVEN:
			//天堂道具: 彩虹球全亮
			unit.isHeavenBall = true; unit.heavenNum = 8; sprite.sprite = res.heavenSprite; break;
		case (int)ConstantEnum.RainBowEnum.RAINBOWBALL:
		case (int)ConstantEnum.RainBowEnum.RANDOM_BALL:
			unit.isHeavenBall = true; unit.heavenNum = Random.Range (1, 8); sprite.sprite = ballSprite (unit.heavenNum); break;
		case (int)ConstantEnum.COLLECT.X1:
			unit.isCollect = true; sprite.sprite = res.collectSprite; break;
		default:
			if (itemId >= (int)ConstantEnum.RainBowEnum.RED_BALL && itemId <= (int)ConstantEnum.RainBowEnum.PURPLE_BALL) {
				unit.isHeavenBall = true;
				unit.heavenNum = itemId - (int)ConstantEnum.RainBowEnum.RED_BALL + 1;
				sprite.sprite = ballSprite (unit.heavenNum);
			}
			break;
		}
		item.transform.parent = transform;
		item.transform.position = position;
		items.Add (item);
	}

	Sprite ballSprite (int num)
	{
		ResourceManager res = Singleton<ResourceManager>.Instance;
		Sprite[] balls = { res.redballSprite, res.orangeballSprite, res.yellowballSprite, res.greenballSprite, res.blueballSprite, res.indigoballSprite, res.purpleballSprite };
		return balls [num - 1];
	}

	void Update ()
	{
		float speed = mGainManager.getSpeed ();
		for (int i = items.Count - 1; i >= 0; i--) {
			if (items [i] == null) {
				items.RemoveAt (i);
				continue;
			}
			//被吸走的道具自己移動
			if (!items [i].GetComponent<GainUnit> ().playerEatMagnetic) {
				items [i].transform.position = items [i].transform.position - new Vector3 (speed, 0, 0);
			}
			if (items [i].transform.position.x < -6) {
				Destroy (items [i]);
				items.RemoveAt (i);
			}
		}
	}
}
