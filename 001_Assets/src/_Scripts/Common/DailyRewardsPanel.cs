/*
 * Shows the daily reward, a take button and a countdown, and picks one of three layouts from
 * profile flags. Start subscribes to the profile's daily time slot. Completion and cancellation
 * both unsubscribe and refresh the view, and each tick rewrites the countdown. OnDestroy removes
 * the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardsPanel : MonoBehaviour
{
	public Text title;
	public Text time;

	public Text dayText;
	public Text dayTime;

	public PuzzleRewardsItem resource;
	public GameObject takeButton;
	public GameObject dayBack;

	// Use this for initialization
	void Start ()
	{
		Debug.Log (Profile.instance.dailyReward.kind);
		resource.setResource (Profile.instance.dailyReward);

		if(Profile.instance.dailyRewardsTimeSlot != null)
		{
			Profile.instance.dailyRewardsTimeSlot.OnComplete += OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnCancel += OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnTick += OnDailyRewardsTimeSlotTick;
		}

		UpdateComponents();
	}

	void OnDestroy()
	{
		UnassingDailyRewardsTimeSlot();
	}

	void UnassingDailyRewardsTimeSlot ()
	{
		if(Profile.instance.dailyRewardsTimeSlot != null)
		{
			Profile.instance.dailyRewardsTimeSlot.OnComplete -= OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnCancel -= OnDailyRewardsTimeSlotComplete;
			Profile.instance.dailyRewardsTimeSlot.OnTick -= OnDailyRewardsTimeSlotTick;
		}
	}

	void OnDailyRewardsTimeSlotComplete(TimeSlot slot)
	{
		UnassingDailyRewardsTimeSlot();
		UpdateComponents();
	}
	
	void OnDailyRewardsTimeSlotTick(TimeSlot slot)
	{
		// Reads the profile's slot rather than the argument, which lets UpdateComponents call this
		// with null. For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds, formatted
		// with the hours pattern.
		int sec = Profile.instance.dailyRewardsTimeSlot.restSeconds;
		
		int min = sec/60;
		sec %= 60;
		
		int hour = min/60;
		min %= 60;
		
		string pattern = hour > 0 ? "timeSlotPanelHoursMinSecPattern" : "timeSlotPanelMinSecPattern";
		time.text = string.Format(Strings.instance[pattern], hour, min, sec);
		// dayTime mirrors time, so whichever countdown label is visible stays current.
		dayTime.text = time.text;
	}

	void UpdateComponents()
	{
		// Reward ready: only the take button and the reward show. All rewards taken: the day
		// banner shows with its countdown. Otherwise the reward shows with the countdown.
		if (Profile.instance.canTakeDailyReward) {
			takeButton.SetActive(true);
			resource.gameObject.SetActive(true);
			time.gameObject.SetActive(false);
			dayBack.SetActive(false);
			dayTime.gameObject.SetActive(false);
			dayText.gameObject.SetActive(false);
		} else {
			takeButton.SetActive(false);
			if (Profile.instance.isTakenAllDailyRewards) {
				resource.gameObject.SetActive(false);
				time.gameObject.SetActive(false);
				dayBack.SetActive(true);
				dayTime.gameObject.SetActive(true);
				dayText.gameObject.SetActive(true);
			} else {
				resource.gameObject.SetActive(true);
				time.gameObject.SetActive(true);
				dayBack.SetActive(false);
				dayTime.gameObject.SetActive(false);
				dayText.gameObject.SetActive(false);
			}

			// Fills the countdown at once instead of waiting for the first tick.
			OnDailyRewardsTimeSlotTick(null);
		}
	}
	
	public void OnTakeButtonClick()
	{
		// The panel is closed before the reward is taken.
		GetComponent<InfoPanel>().Close();
		
		Profile.instance.TakeDailyReward();
	}
}
