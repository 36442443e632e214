/*
 * Shows a hero's cooldown as a draining fill bar and a remaining-time label, refreshed on every
 * tick of the hero's cooldown time slot, along with a speed-up button whose rune price shrinks as
 * the cooldown runs. Start subscribes to the slot's tick and complete events and paints the panel
 * once, and OnDestroy unsubscribes. When the slot completes, whether its timer ran out or the
 * player paid, the panel's InfoPanel is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroCooldownPanel : MonoBehaviour
{
	public Image progress;
	public Text time;

	public Button speedUpButton;
	public Text speedUpCost;
	public Sprite disableSprite;
	public Sprite enableSprite;

	[HideInInspector]
	public HeroProfile hero;

	private int currentCost;
	
	// Use this for initialization
	void Start ()
	{
		hero.cooldownTimeSlot.OnTick += OnHeroCooldownTick;
		hero.cooldownTimeSlot.OnComplete += OnHeroCooldownComplete;
		// Paints the panel right away so it does not show stale values until the first tick
		// arrives.
		OnHeroCooldownTick (null);
	}

	void OnDestroy()
	{
		if(hero.cooldownTimeSlot != null)
		{
			hero.cooldownTimeSlot.OnTick -= OnHeroCooldownTick;
			hero.cooldownTimeSlot.OnComplete -= OnHeroCooldownComplete;
		}

		hero = null;
	}
	
	void OnHeroCooldownTick(TimeSlot timeSlot = null)
	{
		progress.fillAmount = 1 - hero.cooldownTimeSlot.normalizedTime;
		
		int sec = hero.cooldownTimeSlot.restSeconds;
		
		// Splits the remaining seconds into parts, e.g. 3725 s gives 62 min and 5 s, then 1 h, 2
		// min and 5 s.
		int min = sec/60;
		sec %= 60;
		
		int hour = min/60;
		min %= 60;
		
		string pattern = hour > 0 ? "timeSlotPanelHoursMinSecPattern" : "timeSlotPanelMinSecPattern";
		time.text = string.Format(Strings.instance[pattern], hour, min, sec);
		
		UpdateButton();
	}

	void UpdateButton()
	{
		// The price scales with the remaining fraction and is rounded up, e.g. a cost of 10 at
		// normalizedTime 0.35 gives 6.5, which becomes 7.
		currentCost = (int)Mathf.Ceil(hero.actualUpgrade.cooldownCost * (1 - hero.cooldownTimeSlot.normalizedTime));
		speedUpCost.text = string.Empty + currentCost;

		bool isEnable = Profile.instance.GetResource(ResourceKind.Runes) >= currentCost;
		speedUpButton.image.sprite = isEnable ? enableSprite : disableSprite;
		speedUpButton.enabled = isEnable;
	}
	
	void OnHeroCooldownComplete(TimeSlot timeSlot)
	{
		GetComponent<InfoPanel>().Close();
	}
	
	public void OnSpeedUpButtonClick()
	{
		// Charges the price computed at the last tick.
		Profile.instance.AddResource(ResourceKind.Runes, -currentCost);
		hero.cooldownTimeSlot.Complete();
	}
	
	public void OnCloseButtonClick()
	{
		GetComponent<InfoPanel>().Close();
	}
}
