/*
 * Spawns extra items alongside the stage's own columns: items the pet drops at its own position
 * and, during a collect activity, collectibles rolled once a second at x = 6. Each item is built
 * through GainManager.newItem and setItem, so it gets the same values and sprite as a stage item.
 * Update then slides each one left by GainManager's speed every frame and destroys it once it
 * passes x = -6.
 */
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
			// The first roll comes after 1 second, then one every second until cancelcreateCollect
			// is called.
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
		// Nothing spawns while the speed is 0; with CollectPro at 0.3, about three seconds in ten
		// produce a collectible.
		if (mGainManager.getSpeed () > 0 && Random.Range (0f, 1f) < Singleton<GameData>.Instance.CollectPro) {
			create ((int)ConstantEnum.COLLECT.X1, new Vector3 (6, Pet.transform.position.y, 0));
		}
	}

	/// <summary>
	/// 道具的值與圖片照 GainManager 的道具代碼
	/// </summary>
	void create (int itemId, Vector3 position)
	{
		GainUnit unit = mGainManager.newItem ("createline_" + itemId, transform);
		mGainManager.setItem (unit, itemId, 0);
		// This must come after setItem, which moves the item to its row-0 height; it puts the item
		// back at the requested spot.
		unit.transform.position = position;
		items.Add (unit.gameObject);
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
