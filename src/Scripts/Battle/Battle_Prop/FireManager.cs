using UnityEngine;

public class FireManager : MonoBehaviour
{
	public void readyFire(int catIndex, float speed)
	{
	}

	public void finishFire()
	{
	}
}
