/*
 * Builds and scrolls the running road. setScenceData makes COL_COUNT column objects, each with a
 * road sprite, a road collider and reusable item slots, and fills each one through nextColumn.
 * Update moves every column toward moveTargetX by speed each frame; once the first column arrives
 * it is moved behind the last and refilled, so the same 14 columns loop for the whole run.
 * nextColumn reads the stage list, or the looping heaven list while isHeaven is set, and setItem
 * turns each code into a GainUnit's values, sprite, collider and height. The public player methods
 * rewrite the columns already on screen for power-ups.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 關卡排列 StageData.RunData (the server writes it for the stage at SingleRunStart):
///   "stage columns|heaven columns"
/// Columns are separated by ';', from the start of the stage on; the heaven columns are laid over and over while
/// heaven mode lasts. A column holds its items separated by ','; an item is a ConstantEnum code, with ":row" when it is
/// not on row 0 (row 0 is at the cat's height on the road, each row ROW_HEIGHT higher). A column without the road
/// 201 is a hole. 500 changes the scene from that column on, 62 is the end flag (the stage is cleared when it reaches
/// the cat). Scores: 1 = 5 (the stage item), 2/3/4 = 1/2/3, 40 = 3; coins: 21/22/23 = 1/2/3, 24 and 39 = 5;
/// tools 31-38 (42 one of them at random); balls 51-57 (59 one of them at random), 35 and 58 the rainbow ball;
/// flags 61/62, treasure boxes 81-83, obstacles 401-403 (the damage), clues 600-602 (GameData.clueList[0..2]), collect 888;
/// any other code lays nothing.
/// e.g. "201;201,61;201,21;201,2:1;201,401;;201,600;201,62|201,21,2:2"
/// </summary>
public class GainManager : MonoBehaviour
{
	/// <summary>
	/// Columns sit COL_WIDTH apart, so the 14 columns span 11.2 units.
	/// </summary>
	private const float COL_WIDTH = 0.8f;
	private const int COL_COUNT = 14;
	/// <summary>
	/// playerChangeRoad refills the last 10 columns, slots 4 to 13, and leaves the 4 leftmost ones
	/// as they are.
	/// </summary>
	private const int CHANGE_COL_COUNT = 10;
	/// <summary>
	/// The road sprite is centred half a unit below this, at -3.5, and a default item sits half a
	/// unit above it, at -2.5.
	/// </summary>
	private const float ROAD_TOP = -3f;
	private const float ROW_HEIGHT = 0.8f;
	/// <summary>
	/// Every 100th column read from the stage speeds the cat up, and the plain road columns laid
	/// after the stage ends are counted too.
	/// </summary>
	private const int SPEED_UP_COL = 100;

	/// <summary>
	/// This is read only when a column is filled, so a change shows on later columns unless
	/// playerChangeRoad refills the ones ahead.
	/// </summary>
	public bool isHeaven;
	/// <summary>
	/// Counts every column filled in either mode; its parity alternates between the two road
	/// sprites.
	/// </summary>
	public int col_index;
	public int total_heaven_col_index;
	public int current_col_index;
	public int current_heaven_col_index;

	/// <summary>
	/// The most a column moves in one frame. CreateItemManager moves its items by the same amount,
	/// and a value of 0 pauses them and FireManager.
	/// </summary>
	private float speed;
	private string[] stageArray;
	private string[] heavenArray;
	private List<Column> columns;
	/// <summary>
	/// Lies one column width left of the first column's starting x; a column that reaches it is
	/// recycled.
	/// </summary>
	private float moveTargetX;
	private CatAction myCat;
	/// <summary>
	/// The item most recently given a clue code; findClue acts only on this one.
	/// </summary>
	private GainUnit clueUnit;
	/// <summary>
	/// The scene currently shown, advanced modulo SCENCE_COUNT by each scene-change code.
	/// </summary>
	private int scenceIndex;

	/// <summary>
	/// One slot of the ring: a parent object at the column's x, its road child, and item objects
	/// reused on every refill, so items only ever grows. isEnd marks a column holding the end flag
	/// until the cat passes it.
	/// </summary>
	class Column
	{
		public GameObject unit;
		public SpriteRenderer road;
		public List<GainUnit> items = new List<GainUnit>();
		public bool isEnd;
	}

	/// <summary>
	/// This must run first, because Update returns while columns is null.
	/// </summary>
	public void setScenceData()
	{
		StageData stage = Singleton<StageData>.Instance;
		Singleton<ResourceManager>.Instance.setScence(stage.DaySence, stage.SCENCE_ROAD_ID, stage.SCENCE_OB_ID, stage.SCENCE_SCORE_ID, stage.SCENCE_TYPE);
		myCat = GameObject.Find("Player1/player").GetComponent<CatAction>();
		// Only the part before '|' is the stage; a null RunData becomes a single empty column,
		// which lays a hole.
		stageArray = (stage.RunData ?? "").Split('|')[0].Split(';');
		loadHeavenArray();
		scenceIndex = stage.SCENCE_TYPE == 1 ? stage.SCENCE_RANDOM_INDEX : 0;
		// Gives the left screen edge minus half a column. With orthographicSize 5 on a 1920x1080
		// screen it is -5*1920/1080 - 0.4 = -9.29, so moveTargetX is -10.09.
		float baseX = -Camera.main.orthographicSize * Screen.width / Screen.height - COL_WIDTH / 2;
		moveTargetX = baseX - COL_WIDTH;
		columns = new List<Column>();
		for (int i = 0; i < COL_COUNT; i++)
		{
			Column column = new Column();
			column.unit = new GameObject("col_" + i);
			column.unit.transform.parent = transform;
			column.unit.transform.position = new Vector3(baseX + i * COL_WIDTH, 0, 0);
			GameObject road = new GameObject("road");
			// The road has the RoadCheck layer and a 0.8 by 1 collider; setRoad switches the
			// collider on and off with the sprite, so a hole has neither.
			road.layer = LayerMask.NameToLayer("RoadCheck");
			road.transform.parent = column.unit.transform;
			column.road = road.AddComponent<SpriteRenderer>();
			road.AddComponent<BoxCollider2D>().size = new Vector2(COL_WIDTH, 1);
			columns.Add(column);
			// Filling each column as it is made gives the starting columns stage columns 0 to 13
			// in order, left to right.
			nextColumn(column);
		}
	}

	public void setSpeed(float speed)
	{
		this.speed = speed;
	}

	public float getSpeed()
	{
		return speed;
	}

	void Update()
	{
		if (columns == null)
		{
			return;
		}
		foreach (Column column in columns)
		{
			Transform t = column.unit.transform;
			// MoveTowards never overshoots and lands exactly on the target, which is what lets the
			// exact comparison below succeed.
			t.position = Vector3.MoveTowards(t.position, new Vector3(moveTargetX, t.position.y, t.position.z), speed);
		}
		// At most one column is recycled per frame; it is placed one width past the current last
		// column, which keeps the spacing even.
		if (columns[0].unit.transform.position.x == moveTargetX)
		{
			Column first = columns[0];
			columns.RemoveAt(0);
			first.unit.transform.position = columns[columns.Count - 1].unit.transform.position + new Vector3(COL_WIDTH, 0, 0);
			columns.Add(first);
			nextColumn(first);
		}
		// The radius is 0 when the cat has no magnet, so the distance test below can never pass.
		float radius = myCat.isMagnetic ? GameObject.Find("Player" + myCat.CatIndex + "Circle").GetComponent<CircleCollider2D>().radius : 0;
		foreach (Column column in columns)
		{
			// This fires once per end column: the cat passes when the column's x reaches the cat's
			// x, and clearing isEnd stops Pass from being called again.
			if (column.isEnd && column.unit.transform.position.x <= myCat.transform.position.x && !myCat.isPass && !myCat.isDie)
			{
				column.isEnd = false;
				myCat.Pass();
			}
			foreach (GainUnit item in column.items)
			{
				// Only coins and scores are pulled in, never ones already eaten or already being
				// pulled, and hidden slots are skipped.
				if (item != null && item.gameObject.activeSelf && (item.isCoin || item.isScore) && !item.isEat && !item.playerEatMagnetic
					&& Vector3.Distance(item.transform.position, myCat.transform.position) < radius)
				{
					item.setMagnetic(myCat.CatIndex);
				}
			}
		}
	}

	/// <summary>
	/// Without a heaven part, the heaven list is the single road code 201, so heaven mode lays
	/// plain road.
	/// </summary>
	public void loadHeavenArray()
	{
		string[] runData = (Singleton<StageData>.Instance.RunData ?? "").Split('|');
		heavenArray = (runData.Length > 1 ? runData[1] : "201").Split(';');
	}

	/// <summary>
	/// 前方的 CHANGE_COL_COUNT 列改成目前模式 (天堂/關卡) 的內容
	/// </summary>
	public void playerChangeRoad()
	{
		// Covers indexes 4 to 13 of 14; each refill draws from the stage list or the heaven list
		// according to the current isHeaven.
		for (int i = COL_COUNT - CHANGE_COL_COUNT; i < COL_COUNT; i++)
		{
			nextColumn(columns[i]);
		}
	}

	public void playerEatAddMoney()
	{
		// Each obstacle becomes a one-coin item at row 0, so a V3 obstacle at y -1.7 drops to
		// -2.5. The flags are set after setItem because setItem starts by resetting the unit.
		foreach (GainUnit item in obstacles())
		{
			setItem(item, (int)ConstantEnum.CoinEnum.C1, 0);
			item.playerChange = true;
			item.playerEatAddMoney = true;
		}
	}

	/// <summary>
	/// Works like playerEatAddMoney, but gives a one-point score and sets no money flag.
	/// </summary>
	public void playerEatAddScore()
	{
		foreach (GainUnit item in obstacles())
		{
			setItem(item, (int)ConstantEnum.ScoreEnum.S1, 0);
			item.playerChange = true;
		}
	}

	public void findClue()
	{
		// Nothing happens once the clue has been found or its slot has been reused for another
		// code.
		if (clueUnit == null || !clueUnit.isClue)
		{
			return;
		}
		int clueID = Singleton<GameData>.Instance.clueList[clueUnit.clueIndex];
		// The clue's id from clueList is recorded at most once, however many times the clue is
		// found.
		if (!Singleton<GameData>.Instance.eatclue_id.Contains(clueID))
		{
			Singleton<GameData>.Instance.eatclue_id.Add(clueID);
		}
		clueUnit.GetComponent<SpriteRenderer>().sprite = Singleton<ResourceManager>.Instance.getClue(clueUnit.clueIndex);
		clueUnit.isClue = false;
		clueUnit.isEat = true;
		clueUnit.clearClue();
		myCat.StartCoroutine(myCat.showClueMsgTimer(2));
	}

	public void playerDestroyOB()
	{
		foreach (GainUnit item in obstacles())
		{
			// Hidden slots stay in their columns and are switched back on when nextColumn reuses
			// them.
			item.resetAllValue();
			item.gameObject.SetActive(false);
		}
	}

	public void playerHoleFill()
	{
		foreach (Column column in columns)
		{
			// Only holes among the 14 current columns are filled. Holes in later data still
			// appear, and a refill replaces the fill sprite through setRoad.
			if (!column.road.enabled)
			{
				setRoad(column, true);
				column.road.sprite = Singleton<ResourceManager>.Instance.fillroadSprite;
			}
		}
	}

	/// <summary>
	/// Collects active, uneaten items with hurtLV above 0; treasure boxes also have hurtLV 1 and
	/// are left out.
	/// </summary>
	List<GainUnit> obstacles()
	{
		List<GainUnit> list = new List<GainUnit>();
		foreach (Column column in columns)
		{
			foreach (GainUnit item in column.items)
			{
				if (item != null && item.gameObject.activeSelf && item.hurtLV > 0 && !item.isTreasure && !item.isEat)
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// 下一列: 天堂模式時天堂的排列, 否則關卡的排列 (關卡結束後只有路)
	/// </summary>
	void nextColumn(Column column)
	{
		string data;
		if (isHeaven)
		{
			// The heaven list repeats: with 3 columns, indexes 0, 1, 2, 3 read columns 0, 1, 2, 0.
			data = heavenArray[current_heaven_col_index % heavenArray.Length];
			current_heaven_col_index++;
		}
		else
		{
			// Past the end of the stage, every column is plain road.
			data = current_col_index < stageArray.Length ? stageArray[current_col_index] : "201";
			current_col_index++;
			// This is true after the 100th, 200th and each later hundredth stage column.
			if (current_col_index % SPEED_UP_COL == 0)
			{
				myCat.increaseSpeed();
			}
		}
		col_index++;
		column.isEnd = false;
		bool hasRoad = false;
		bool changeScence = false;
		int used = 0;
		foreach (string entry in data.Split(','))
		{
			// Empty entries are skipped, so an empty column lays no road and becomes a hole; a
			// non-numeric entry makes int.Parse throw.
			if (entry.Trim().Length == 0)
			{
				continue;
			}
			string[] part = entry.Split(':');
			int code = int.Parse(part[0]);
			int row = part.Length > 1 ? int.Parse(part[1]) : 0;
			// The road and scene-change codes take no item slot.
			if (code == (int)ConstantEnum.RoadEnum.R1)
			{
				hasRoad = true;
				continue;
			}
			if (code == (int)ConstantEnum.ChangeScence.Change_ROAD_FLAG)
			{
				changeScence = true;
				continue;
			}
			if (code == (int)ConstantEnum.COLLECT.X1 && !Singleton<GameData>.Instance.hasCollectActivity)
			{
				continue;
			}
			// Reuses the next slot, creating a new one when the list is too short or the slot's
			// object has been destroyed.
			if (used == column.items.Count || column.items[used] == null)
			{
				if (used == column.items.Count)
				{
					column.items.Add(null);
				}
				column.items[used] = newItem("line", column.unit.transform);
			}
			GainUnit item = column.items[used++];
			item.gameObject.SetActive(true);
			// x follows the column, and setItem sets the height from the code and row; for
			// example, "2:1" ends at -2.5 + 0.8 = -1.7.
			item.transform.position = new Vector3(column.unit.transform.position.x, 0, 0);
			setItem(item, code, row);
			column.isEnd = column.isEnd || code == (int)ConstantEnum.FlagEnum.END_FLAG;
		}
		// Slots left over from an earlier, fuller column are reset and hidden.
		for (int i = used; i < column.items.Count; i++)
		{
			if (column.items[i] != null)
			{
				column.items[i].resetAllValue();
				column.items[i].gameObject.SetActive(false);
			}
		}
		setRoad(column, hasRoad);
		// Applies only when there is more than one scene; with 3 scenes, index 2 wraps back to 0.
		if (changeScence && Singleton<StageData>.Instance.SCENCE_COUNT > 1)
		{
			scenceIndex = (scenceIndex + 1) % Singleton<StageData>.Instance.SCENCE_COUNT;
			myCat.changeScence(scenceIndex);
		}
	}

	void setRoad(Column column, bool hasRoad)
	{
		ResourceManager resource = Singleton<ResourceManager>.Instance;
		column.road.enabled = hasRoad;
		column.road.GetComponent<BoxCollider2D>().enabled = hasRoad;
		// Centres the road at -3.5, so the top of its one-unit collider is at ROAD_TOP.
		column.road.transform.position = new Vector3(column.unit.transform.position.x, ROAD_TOP - 0.5f, 0);
		if (isHeaven)
		{
			column.road.sprite = col_index % 2 == 0 ? resource.heavenroadSprite : resource.heavenroadSprite2;
		}
		else
		{
			column.road.sprite = col_index % 2 == 0 ? resource.roadSprite : resource.roadSprite2;
		}
	}

	/// <summary>
	/// 新的道具物件: 圖片, 觸發碰撞與 GainUnit; 在 Ignore Raycast 層, 點擊會穿過它到按鈕
	/// </summary>
	public GainUnit newItem(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		obj.layer = LayerMask.NameToLayer("Ignore Raycast");
		obj.transform.parent = parent;
		obj.AddComponent<SpriteRenderer>();
		obj.AddComponent<BoxCollider2D>().isTrigger = true;
		return obj.AddComponent<GainUnit>();
	}

	/// <summary>
	/// 依道具代碼設定 GainUnit 的值, 圖片與碰撞範圍
	/// </summary>
	public void setItem(GainUnit item, int code, int row)
	{
		ResourceManager resource = Singleton<ResourceManager>.Instance;
		SpriteRenderer render = item.GetComponent<SpriteRenderer>();
		Vector2 size = new Vector2(0.5f, 0.5f);
		float y = ROAD_TOP + 0.5f;
		// Clears the values left over from the slot's previous code before the new ones are set,
		// and the rotation is reset as well.
		item.resetAllValue();
		item.transform.rotation = Quaternion.identity;
		if (code == (int)ConstantEnum.ToolEnum.RANDOM)
		{
			// Random.Range with int bounds excludes the maximum, hence the +1 so that HP_BIG can
			// be drawn.
			code = Random.Range((int)ConstantEnum.ToolEnum.HP_SMALL, (int)ConstantEnum.ToolEnum.HP_BIG + 1);
		}
		if (code == (int)ConstantEnum.RainBowEnum.RANDOM_BALL)
		{
			// Makes the same inclusive draw over the seven coloured balls.
			code = Random.Range((int)ConstantEnum.RainBowEnum.RED_BALL, (int)ConstantEnum.RainBowEnum.PURPLE_BALL + 1);
		}
		switch (code)
		{
		case (int)ConstantEnum.ScoreEnum.SS:
			setScore(item, 5, resource.scorescenceSprite);
			break;
		case (int)ConstantEnum.ScoreEnum.S1:
			setScore(item, 1, resource.score1Sprite);
			break;
		case (int)ConstantEnum.ScoreEnum.S2:
			setScore(item, 2, resource.score2Sprite);
			break;
		case (int)ConstantEnum.ScoreEnum.S3:
		// SCORE_BIG shares the 3-point score.
		case (int)ConstantEnum.ToolEnum.SCORE_BIG:
			setScore(item, 3, resource.score3Sprite);
			break;
		case (int)ConstantEnum.CoinEnum.C1:
			setCoin(item, 1, resource.coin1Sprite);
			break;
		case (int)ConstantEnum.CoinEnum.C2:
			setCoin(item, 2, resource.coin2Sprite);
			break;
		case (int)ConstantEnum.CoinEnum.C3:
			setCoin(item, 3, resource.coin3Sprite);
			break;
		case (int)ConstantEnum.CoinEnum.BIG_COIN:
		case (int)ConstantEnum.ToolEnum.COIN_BIG:
			// Gives five coins but still uses the three-coin sprite.
			setCoin(item, 5, resource.coin3Sprite);
			break;
		case (int)ConstantEnum.ToolEnum.HP_SMALL:
			item.isSmallHP = true;
			render.sprite = resource.hpSprite;
			break;
		case (int)ConstantEnum.ToolEnum.HP_BIG:
			item.isBigHP = true;
			render.sprite = resource.hpBigSprite;
			break;
		case (int)ConstantEnum.ToolEnum.BIG:
			item.isBig = true;
			render.sprite = resource.bigSprite;
			break;
		case (int)ConstantEnum.ToolEnum.ROCKET:
			item.isRocket = true;
			render.sprite = resource.rocketSprite;
			break;
		case (int)ConstantEnum.ToolEnum.MAGNETIC:
			item.isMagnetic = true;
			render.sprite = resource.magneticSprite;
			break;
		case (int)ConstantEnum.ToolEnum.ADD_MONEY:
			item.isAddMoney = true;
			render.sprite = resource.addmoneySprite;
			break;
		case (int)ConstantEnum.ToolEnum.ADD_SCORE:
			item.isAddScore = true;
			render.sprite = resource.addscoreSprite;
			break;
		case (int)ConstantEnum.ToolEnum.HEAVEN:
		case (int)ConstantEnum.RainBowEnum.RAINBOWBALL:
			item.isHeavenBall = true;
			// The rainbow ball counts as number 8, after the seven colours.
			item.heavenNum = 8;
			render.sprite = resource.heavenSprite;
			break;
		case (int)ConstantEnum.RainBowEnum.RED_BALL:
		case (int)ConstantEnum.RainBowEnum.ORANGE_BALL:
		case (int)ConstantEnum.RainBowEnum.YELLOW_BALL:
		case (int)ConstantEnum.RainBowEnum.GREEN_BALL:
		case (int)ConstantEnum.RainBowEnum.BLUE_BALL:
		case (int)ConstantEnum.RainBowEnum.INDIGO_BALL:
		case (int)ConstantEnum.RainBowEnum.PURPLE_BALL:
			item.isHeavenBall = true;
			// Runs from 1 for RED_BALL to 7 for PURPLE_BALL; minus 1, it indexes the sprite array.
			item.heavenNum = code - (int)ConstantEnum.RainBowEnum.RED_BALL + 1;
			render.sprite = new Sprite[] { resource.redballSprite, resource.orangeballSprite, resource.yellowballSprite, resource.greenballSprite,
				resource.blueballSprite, resource.indigoballSprite, resource.purpleballSprite }[item.heavenNum - 1];
			break;
		case (int)ConstantEnum.FlagEnum.START_FLAG:
		case (int)ConstantEnum.FlagEnum.END_FLAG:
			item.isFlag = true;
			render.sprite = code == (int)ConstantEnum.FlagEnum.START_FLAG ? resource.flagStartSprite : resource.flagEnd1Sprite;
			// Flags are 2 units tall and centred at -2.
			size = new Vector2(0.5f, 2f);
			y = ROAD_TOP + 1f;
			break;
		case (int)ConstantEnum.TreasureEnum.T1:
		case (int)ConstantEnum.TreasureEnum.T2:
		case (int)ConstantEnum.TreasureEnum.T3:
			// Treasure boxes carry hurtLV 1, but obstacles() leaves them out of the power-ups.
			item.isTreasure = true;
			item.hurtLV = 1;
			render.sprite = resource.treasureSprite;
			size = new Vector2(0.8f, 0.8f);
			y = ROAD_TOP + 0.4f;
			break;
		case (int)ConstantEnum.ObstacleEnum.V1:
			item.hurtLV = 1;
			render.sprite = resource.obstaclev1Sprite;
			size = new Vector2(0.6f, 0.6f);
			y = ROAD_TOP + 0.3f;
			break;
		case (int)ConstantEnum.ObstacleEnum.V2:
			item.hurtLV = 2;
			render.sprite = resource.obstaclev2Sprite;
			size = new Vector2(0.6f, 1.2f);
			y = ROAD_TOP + 0.6f;
			break;
		case (int)ConstantEnum.ObstacleEnum.V3:
			item.hurtLV = 3;
			render.sprite = resource.obstaclev3Sprite;
			size = new Vector2(0.6f, 1.2f);
			y = ROAD_TOP + 1.3f;
			break;
		case (int)ConstantEnum.ClueEnum.CLUE1_FLAG:
		case (int)ConstantEnum.ClueEnum.CLUE2_FLAG:
		case (int)ConstantEnum.ClueEnum.CLUE3_FLAG:
			item.isClue = true;
			// Ranges from 0 to 2 and is the index into GameData.clueList that findClue reads.
			item.clueIndex = code - (int)ConstantEnum.ClueEnum.CLUE1_FLAG;
			clueUnit = item;
			// With the clue tool in use, the clue is shown at once with a 3-second message;
			// otherwise a placeholder sprite stays until findClue.
			if (Singleton<ToolData>.Instance.isUseClue)
			{
				render.sprite = resource.getClue(item.clueIndex);
				myCat.StartCoroutine(myCat.showClueMsgTimer(3));
			}
			else
			{
				render.sprite = resource.getFindClue();
			}
			break;
		case (int)ConstantEnum.COLLECT.X1:
			item.isCollect = true;
			render.sprite = resource.collectSprite;
			break;
		default:
			// An unknown code keeps its slot but is hidden.
			render.sprite = null;
			item.gameObject.SetActive(false);
			break;
		}
		item.GetComponent<BoxCollider2D>().size = size;
		// The height is the case's base plus 0.8 per row, and x is kept.
		item.transform.position = new Vector3(item.transform.position.x, y + row * ROW_HEIGHT, 0);
	}

	void setScore(GainUnit item, int score, Sprite sprite)
	{
		item.isScore = true;
		item.score = score;
		item.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	void setCoin(GainUnit item, int coin, Sprite sprite)
	{
		item.isCoin = true;
		item.coin = coin;
		item.GetComponent<SpriteRenderer>().sprite = sprite;
	}
}
