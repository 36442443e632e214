/*
 * Shows progress of the daily rewards timer on a button: lamps light up in equal steps and one
 * flower part at a time is active for the current progress band. It follows the profile's timer
 * changes and the time slot's tick, complete and cancel events, unsubscribing on completion and on
 * destroy. With no time slot, progress is taken as full.
 */
using UnityEngine;

public class DailyRewardsButton : MonoBehaviour
{
	public Transform container;
	public GameObject button;
	
	public GameObject[] progressLamps;
	
	public GameObject[] flowerParts;
	public GameObject smallEffect;
	public GameObject largeEffect;
	
	void Start()
	{
		HideEffects();
		
		Profile.instance.OnDailyRewardTimerChange += OnDailyRewardTimerChange;
		AssingDailyRewardsTimeSlot();
		
		UpdateComponents();
	}

	void OnDestroy()
	{
		Profile.instance.OnDailyRewardTimerChange -= OnDailyRewardTimerChange;
		UnassingDailyRewardsTimeSlot();
	}
	
	private void OnDailyRewardTimerChange(Profile profile)
	{
		AssingDailyRewardsTimeSlot();
		UpdateComponents();
	}
	
	private void AssingDailyRewardsTimeSlot()
	{
		if(Profile.instance.dailyRewardsTimeSlot != null)
		{
			Profile.instance.dailyRewardsTimeSlot.OnComplete += OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnCancel += OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnTick += OnDailyRewardsTimeSlotTick;
		}
	}
	
	private void UnassingDailyRewardsTimeSlot()
	{
		if(Profile.instance.dailyRewardsTimeSlot != null)
		{
			Profile.instance.dailyRewardsTimeSlot.OnComplete -= OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnCancel -= OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnTick -= OnDailyRewardsTimeSlotTick;
		}
	}
	
	private void OnDailyRewardsTimeSlotComplete(TimeSlot slot)
	{
		UnassingDailyRewardsTimeSlot();
		UpdateComponents();
	}

	private void OnDailyRewardsTimeSlotTick(TimeSlot slot)
	{
		UpdateComponents();
	}
	
	void UpdateComponents()
	{
		float progress = 1;
		
		if(Profile.instance.dailyRewardsTimeSlot != null)
		{
			progress = Profile.instance.dailyRewardsTimeSlot.normalizedTime;
		}
		
		progress = Mathf.Round(progress * 100);
		
		float step = 100.0f / progressLamps.Length;
		
		// With four lamps the step is 25, so lamp i lights when round((i + 1) * 25) is at most the
		// progress: at 63 the first two lamps light.
		for(int i = 0; i < progressLamps.Length; ++i)
		{
			float lampProgress = Mathf.Round((i + 1) * step);
			progressLamps[i].SetActive(lampProgress <= progress);
		}
		
		// Records which part was active before this update; index 0 is the default and is not
		// scanned.
		int previousIndex = 0;
		
		for(int i = 1; i < flowerParts.Length; ++i)
		{
			if(flowerParts[i].activeSelf)
			{
				previousIndex = i;
				break;
			}
		}
		
		step = 100.0f / (flowerParts.Length - 1);
		
		for(int i = 0; i < flowerParts.Length; ++i)
		{
			// Each part covers [round(i * step), round((i + 1) * step)); with five parts the step
			// is 25, so progress 63 activates part 2 and progress 100 activates part 4.
			float flowerProgressMin = Mathf.Round(i * step);
			float flowerProgressMax = Mathf.Round((i + 1) * step);
			
			flowerParts[i].SetActive((flowerProgressMin <= progress) && (progress < flowerProgressMax));

			// A newly active part plays the small effect for parts 0 to 2 and the large one above,
			// and both are hidden four seconds later.
			if(flowerParts[i].activeSelf && (i != previousIndex))
			{
				if(i <= 2)
				{
					smallEffect.SetActive(true);
				}
				else
				{
					largeEffect.SetActive(true);
				}
				Invoke("HideEffects", 4);
			}
		}
	}
	
	private void HideEffects()
	{
		smallEffect.SetActive(false);
		largeEffect.SetActive(false);
	}
	
	public void OnButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		InfoPanelsManager.instance.ShowInfoPanel("DailyRewardsPanel", container, false, false);
	}
}
