/*
 * Builds one reward row per resource in the assigned achievement's reward. The scene's first item
 * is reused as a template, and clones of it fill the remaining rows. The achieve setter moves the
 * OnChange subscription to the new profile and rebuilds the rows, and every later change rebuilds
 * them again. OnDestroy drops the subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BannerRewardsPanel : MonoBehaviour
{
	public GameObject rewardItemObject;

	public List<PuzzleRewardsItem> rewardItems { get; private set; }

	private AchieveProfile mAchieve;
	/// <summary>
	/// Assigning the same profile again does nothing. Assignment must wait until Awake has created
	/// rewardItems, because UpdateComponents reads that list.
	/// </summary>
	public AchieveProfile achieve
	{
		get { return mAchieve; }
		set
		{
			if(mAchieve != value)
			{
				if(mAchieve != null) mAchieve.OnChange -= OnAchieveChange;
				mAchieve = value;
				if(mAchieve != null) mAchieve.OnChange += OnAchieveChange;
				UpdateComponents();
			}
		}
	}

	void Awake()
	{
		rewardItems = new List<PuzzleRewardsItem>();
	}
	
	void OnDestroy()
	{
		if(mAchieve != null)
		{
			mAchieve.OnChange -= OnAchieveChange;
			mAchieve = null;
		}
	}
	
	private void OnAchieveChange(AchieveProfile achieve)
	{
		UpdateComponents();
	}
	
	void UpdateComponents()
	{
		// Index 0 is the template itself, so only the clones after it are destroyed before the
		// list is cleared.
		while(rewardItems.Count > 1)
		{
			Destroy(rewardItems[1].gameObject);
			rewardItems.RemoveAt(1);
		}
		rewardItems.Clear();

		if(mAchieve != null)
		{
			for (int i = 0; i < mAchieve.info.reward.resources.Length; i++) {
				PuzzleRewardsItem rewardItem = null;

				if (i == 0) {
					rewardItemObject.SetActive (true);
					rewardItem = rewardItemObject.GetComponent<PuzzleRewardsItem> ();
				} else {
					GameObject newRewardItemObject = Instantiate (rewardItemObject);
					rewardItem = newRewardItemObject.GetComponent<PuzzleRewardsItem> ();
					newRewardItemObject.name = "Item" + i;
					// Clones go under the template's parent with worldPositionStays false, so they
					// are laid out beside it.
					rewardItem.transformComponent.SetParent (rewardItemObject.transform.parent, false);
				}

				rewardItem.setResource (mAchieve.info.reward.resources [i].resource);
				rewardItems.Add (rewardItem);
			}
		}
	}
}
