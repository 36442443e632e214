/*
 * Decides once per launch whether the rate-us hint may appear. It stores a launch counter and a
 * don't-show-again flag in PlayerPrefs.
 */
using UnityEngine;

public class RateUsController : MonoBehaviour {

	private const string RATE_US_DONT_SHOW_AGAIN_KEY = "RateUs.dontShowAgain";
	private const string RATE_US_COUNTER_KEY = "RateUs.counter";
	
	public static RateUsController instance;

	private int counter = 0;

	private bool canShow = true;

	void Awake()
	{
		// The first instance survives scene loads; later instances return before touching the
		// counter.
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else
		{
			return;
		}
		
		if (PlayerPrefs.HasKey (RATE_US_COUNTER_KEY)) {
			counter = PlayerPrefs.GetInt (RATE_US_COUNTER_KEY);
		}
		counter++;
		// The stored counter cycles 1, 2, 3. An absent or 0 value becomes 1 and 3 wraps to 1, so
		// only every third launch may show the hint.
		if (counter == 4) counter = 1;
		PlayerPrefs.SetInt (RATE_US_COUNTER_KEY, counter);

		canShow = counter == 3;

		if (canShow && PlayerPrefs.HasKey (RATE_US_DONT_SHOW_AGAIN_KEY)) {
			canShow = PlayerPrefs.GetInt (RATE_US_DONT_SHOW_AGAIN_KEY) == 0;
		}
	}

	public void ShowHint()
	{
		if (!canShow) {
			return;
		}
		// Cleared so the hint appears at most once per launch.
		canShow = false;

		Hint.instance.Show ("RateUsHint");
	}

	public void DontShowAgain()
	{
		PlayerPrefs.SetInt (RATE_US_DONT_SHOW_AGAIN_KEY, 1);
	}

}
