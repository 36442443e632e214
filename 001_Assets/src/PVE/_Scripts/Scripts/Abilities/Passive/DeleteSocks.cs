using UnityEngine;

// The socks of the ranged-defence effect: one shown for each sock left.
public class DeleteSocks : MonoBehaviour
{
	public GameObject[] socks;

	public void setSockCount(int count)
	{
		for (int i = 0; i < socks.Length; i++)
		{
			socks[i].SetActive(i < count);
		}
	}
}
