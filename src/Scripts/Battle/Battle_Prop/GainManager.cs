using UnityEngine;

public class GainManager : MonoBehaviour
{
	public bool isHeaven;
	public int col_index;
	public int total_heaven_col_index;
	public int current_col_index;
	public int current_heaven_col_index;

	private float speed;

	public void setScenceData()
	{
	}

	public void setSpeed(float speed)
	{
		this.speed = speed;
	}

	public float getSpeed()
	{
		return speed;
	}

	public void loadHeavenArray()
	{
	}

	public void playerChangeRoad()
	{
	}

	public void playerEatAddMoney()
	{
	}

	public void playerEatAddScore()
	{
	}

	public void findClue()
	{
	}

	public void playerDestroyOB()
	{
	}

	public void playerHoleFill()
	{
	}
}
