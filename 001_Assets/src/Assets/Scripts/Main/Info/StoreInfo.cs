/*
 * StoreInfo builds a read-only store item from a static template. It copies the template fields,
 * picks one price (teeth, then trophies, with the discount applied, or else real money), and
 * parses the bounty resources, splitting a total quantity across them at random.
 * StoreInfoDiscountCounter keeps a per-item counter in PlayerPrefs. A stored 0 reads as the full
 * stock quantity and a stored -1 reads as zero.
 */
using System;
using UnityEngine;

public class StoreInfo 
{
	public readonly int storeId;
	public readonly int id;
	public readonly string nameEn;
	public readonly string nameRu;
	public readonly float quantity;
	public readonly int teethPrice;
	public readonly int trophyPrice;
	public readonly int realMoneyPrice;
	public readonly int discount;
	public readonly float stockQuantity;
	public readonly int iconId;
	public readonly ResourceCount price;
	public readonly ResourceCount[] bounty;

	public StoreInfo(StaticInfoTemplate.StoreTemplate template)
	{
		storeId = template.sid;
		id = template.id;
		nameEn = template.ne;
		nameRu = template.nr;
		quantity = template.qn;
		teethPrice = (int)template.tep;
		trophyPrice = (int)template.trp;
		realMoneyPrice = Mathf.RoundToInt(template.pr*100);	//realMoney in kopeck
		discount = template.ds;
		stockQuantity = template.sq;
		iconId = template.ic;
		// Must run after teethPrice, trophyPrice and discount are assigned, because ObtainPrice
		// reads them.
		this.price = ObtainPrice ();
		this.bounty = ObtainBounty(template);
	}

	public string productId
	{
		get{ return "storeItem" + id;}
	}

	public string discounCountertKey
	{
		get{ return "discountCounter_" + id;}
	}

	public static StoreInfo FromTemplate (StaticInfoTemplate.StoreTemplate template)
	{
		return new StoreInfo(template);
	}
	
	private ResourceCount ObtainPrice()
	{
		// Teeth outrank trophies, and the discount is applied only to these two; real money is
		// used when neither is positive.
		if (teethPrice > 0) 
		{
			int checkedForDiscountPrice = GetCheckedForDiscountPrice(teethPrice);
			return new ResourceCount(ResourceKind.Teeth, checkedForDiscountPrice);
		}
		else if(trophyPrice > 0)
		{
			int checkedForDiscountPrice = GetCheckedForDiscountPrice(trophyPrice);
			return new ResourceCount(ResourceKind.Trophy, checkedForDiscountPrice);
		}
		return new ResourceCount(ResourceKind.RealMoney, realMoneyPrice);
	}

	private ResourceCount[] ObtainBounty(StaticInfoTemplate.StoreTemplate template)
	{
		string ridString = template.ri;
		string[] ridArray = ridString.Split(new Char []{','});
		int[] ridIntArray = new int[ridArray.Length];
		for (int i = 0; i < ridIntArray.Length; i++) 
		{
			ridIntArray[i] = int.Parse(ridArray[i]);
		}
		// ri is a comma-separated list of resource kind numbers, and rq is one total quantity
		// shared across them.
		int[] ridQuantities = ObtainRidQuantities(template.rq, ridIntArray.Length);
		ResourceCount[] output = new ResourceCount[ridIntArray.Length];
		for (int i = 0; i < output.Length; i++) 
		{
			ResourceKind resourceKind = (ResourceKind) System.Enum.ToObject(typeof(ResourceKind), ridIntArray[i]);
			output[i] = new ResourceCount(resourceKind, ridQuantities[i]);
		}
		return output;
	}

	private int[] ObtainRidQuantities(string fullQuantity, int length)
	{
		int fullQuantityInt = int.Parse(fullQuantity);
		int[] ridQuantities = new int[length];
		// When the total does not exceed the slot count, each of the first total slots gets 1 and
		// the rest stay 0, so total 2 over 3 slots gives [1,1,0].
		if (fullQuantityInt <= length) 
		{
			for (int i = 0; i < fullQuantityInt; i++) 
			{
				ridQuantities[i] = 1;
			}
		}
		else
		{
			System.Random random = new System.Random();
			for (int i = 0; i < length-1; i++) 
			{
				// Next excludes its upper bound, so with total 10 over 3 slots the first slot gets
				// 1 to 4, and the last slot takes whatever is left.
				int halfFollowingQuantity = Mathf.Clamp(fullQuantityInt/2, 1, fullQuantityInt - (length - 1 - i));
				ridQuantities[i] = random.Next(1, halfFollowingQuantity);
				fullQuantityInt -= ridQuantities[i];
			}
			ridQuantities[length-1] = fullQuantityInt;
		}
		return ridQuantities;
	}

	private int GetCheckedForDiscountPrice (int originalPrice)
	{
		if (discount > 0) 
		{
			// A price of 200 with discount 15 loses 30 and becomes 170.
			float tempPrice = originalPrice / 100f * discount;
			originalPrice-= (int)Mathf.Round(tempPrice);
		}
		return originalPrice;
	}

}



public class StoreInfoDiscountCounter
{
	private StoreInfo _storeInfo;

	public StoreInfoDiscountCounter(StoreInfo storeInfo)
	{
		_storeInfo = storeInfo;
	}

	public void ResetCounter()
	{
		PlayerPrefs.SetInt(_storeInfo.discounCountertKey, 0);
	}

	public int GetCounter()
	{
		int storedCounter = PlayerPrefs.GetInt(_storeInfo.discounCountertKey);
		// 0 means the counter was never saved or was reset.
		return storedCounter == 0 ? (int)_storeInfo.stockQuantity : storedCounter == -1 ? 0 : storedCounter;
	}

	public void SaveCounter(int count)
	{
		// A count of zero is stored as -1 so it is not read back as an unset counter.
		PlayerPrefs.SetInt(_storeInfo.discounCountertKey, count == 0 ? -1 : count);
	}
}
