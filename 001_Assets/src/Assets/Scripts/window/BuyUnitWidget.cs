/*
 * Shows the buy cell for one unit type. It raises OnBuyOne on a short click and OnBuyAll from the
 * buy-all button, and the listener does the spending. While the unit is unavailable the icon is
 * hidden and the widget waits on OnAvailableChange. Once the unit becomes available, setup runs
 * and the widget unsubscribes itself. While enabled, the buy-all sprite is refreshed on every
 * training queue change and tavern upgrade. It shows as active only when the queue is not full and
 * the player can afford at least one unit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuyUnitWidget : UnitWidget
{
	/// <summary>
	/// Empty default handlers let these events be raised when nothing has subscribed.
	/// </summary>
	public event OnActionToUnit OnBuyOne = (widget) => { };
	public event OnActionToUnit OnBuyAll = (widget) => { };

	public GameObject trainingCell;
	public Text PriceLabel;
	public Text MaxLabel; 
	public GameObject BuyAllButton;

	public Sprite ActiveStateSprite;
	public Sprite UnActiveStateSprite;

	public void SetUnit(UnitProfile unitProfile)
	{
		SetUnitProfile(unitProfile);
		// Init ignores its argument and reads the profile stored by SetUnitProfile, so
		// SetUnitProfile must be called first.
		this.Init(unitProfile);
		this.unitProfile.OnAvailableChange += this.Init;

		UpdateMaxButtonVision();
	}

	public override void Init(UnitProfile unitProfile = null)
	{
		if (this.unitProfile.available) {
			base.Init(this.unitProfile);

			SubscribeToEvent(BuyAllButton, EventTriggerType.PointerClick, OnBuyAllButtonClick);
			PriceLabel.text = (TrainingCost).ToString();
			MaxLabel.text = Strings.instance["MaxLevelUpgrade"];

			this.unitProfile.OnAvailableChange -= this.Init;

			UpdateView();
		}
	}

	private void OnDestroy()
	{
		unitProfile.OnAvailableChange -= this.Init;
	}

	public void OnEnable()
	{
		TrainProfile.Instance.OnUnitStartTraining += UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitAddedToTrainingQueue += UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitCancelTraining += UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitFninshTraining += UpdateMaxButtonVision;
		Profile.instance.tavern.OnTavernUpgradet += UpdateMaxButtonVision;
	}

	public void OnDisable()
	{
		TrainProfile.Instance.OnUnitStartTraining -= UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitAddedToTrainingQueue -= UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitCancelTraining -= UpdateMaxButtonVision;
		TrainProfile.Instance.OnUnitFninshTraining -= UpdateMaxButtonVision;
		Profile.instance.tavern.OnTavernUpgradet -= UpdateMaxButtonVision;
	}

	protected void OnBuyAllButtonClick(BaseEventData obj)
	{
		UpdateMaxButtonVision();
		OnBuyAll(this);
	}

	private void UpdateMaxButtonVision(RaceKind tavetnKind)
	{
		UpdateMaxButtonVision();
	}

	private void UpdateMaxButtonVision(UnitProfile profile)
	{
		UpdateMaxButtonVision();
	}

	private void UpdateView()
	{
		UpdateMaxButtonVision();
		trainingCell.transform.SetAsFirstSibling();
		this.gameObject.transform.SetAsFirstSibling();
	}

	private void UpdateMaxButtonVision()
	{
		if (unitProfile.available) {

			bool isMax = TrainProfile.Instance.IsMaxSizeOrdered(unitProfile);

			float playerMoney = Profile.instance.gold;
			// Counts how many units the gold covers: for example, 250 gold at cost 100 gives 2.5.
			// Anything below 1 shows the inactive sprite.
			float trainingCounity = playerMoney > 0 ? playerMoney / TrainingCost : 0;

			bool isActive = !isMax && trainingCounity >= 1;

			UnitIcon.enabled = true;
			UnitIcon.color = isMax ? Color.grey : Color.white;

			BuyAllButton.GetComponent<Image>().sprite = isActive ? ActiveStateSprite : UnActiveStateSprite;
		} else {
			UnitIcon.enabled = false;
			BuyAllButton.GetComponent<Image>().sprite = UnActiveStateSprite;
		}
	}

	protected override void OnShortTimeClick()
	{
		OnBuyOne(this);
	}
}
