/*
 * Thin wrapper that forwards sector setup and label visibility to its SectorGiftItem; an id of 0
 * means an empty sector.
 */
using UnityEngine;

public class WheelSector : MonoBehaviour
{
	[SerializeField]
	public SectorGiftItem giftItem;

	public void SetupWheelSector(int id, int count)
	{
		if(id == 0)
		{
			giftItem.SetupEmpty();
			return;
		}

		giftItem.Setup(count, id);
	}

	public void ShowItemsCount()
	{
		giftItem.ShowItemsCount();
	}

	public void HideItemsCount()
	{
		giftItem.HideItemsCount();
	}
}
