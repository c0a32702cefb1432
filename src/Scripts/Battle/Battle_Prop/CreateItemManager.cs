using UnityEngine;

public class CreateItemManager : MonoBehaviour
{
	public void generate(int itemId)
	{
	}

	public void cancelcreateCollect()
	{
	}
}
