/*
 * Shows one unit type's training state. It displays the queued count over the remaining capacity,
 * greys the icon when none are trained or queued, shows a cancel button while any are queued, and
 * updates a progress image for the first unit in training on every TimeManager tick. A short click
 * raises OnEscapeTrainOne and a long click raises OnEscapeTrainAll, but only when units are
 * queued; the listener refunds and cancels. Setup that needs an available unit waits on
 * OnAvailableChange.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrainUnitWidget : UnitWidget
{
	public event OnActionToUnit OnEscapeTrainOne = (widget) => { };
	public event OnActionToUnit OnEscapeTrainAll = (widget) => { };

	public Text TrainingValueText;
	public Text CapacityValueText;
	public GameObject CancelTrainButton;

	public Image trainProgress;

	public void SetUnit(UnitProfile unitProfile)
	{
		SetUnitProfile(unitProfile);
		Init(unitProfile);
		this.unitProfile.OnAvailableChange += this.Init;
	}

	public override void Init(UnitProfile unitProfile = null)
	{
		// When the unit is unavailable, only the icon is hidden and the view refreshed. The
		// availability subscription from SetUnit stays in place, so full setup runs later.
		if (this.unitProfile.available) {

			base.Init(this.unitProfile);

			UnitIcon.enabled = true;
			trainProgress.sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, this.unitProfile.getIconId());
			SubscribeToEvent(CancelTrainButton, EventTriggerType.PointerDown, OnPointerDown);
			SubscribeToEvent(CancelTrainButton, EventTriggerType.PointerUp, OnPointerUp);

			TrainProfile.Instance.OnUnitStartTraining += UnitStartTraining;
			TrainProfile.Instance.OnUnitAddedToTrainingQueue += UnitAddedToTrainingQueue;
			TrainProfile.Instance.OnUnitCancelTraining += OnCancelTraining;
			TrainProfile.Instance.OnUnitFninshTraining += OnFninshTraining;
			Profile.instance.tavern.OnTavernUpgradet += CapacityUpgrade;

			this.unitProfile.OnAvailableChange -= this.Init;

			TimeManager.instance.OnTick += OnTimeTick;
		} else {
			UnitIcon.enabled = false;
		}

		UpdateView();
	}

	public void OnDestroy()
	{
		TrainProfile.Instance.OnUnitStartTraining -= UnitStartTraining;
		TrainProfile.Instance.OnUnitAddedToTrainingQueue -= UnitAddedToTrainingQueue;
		TrainProfile.Instance.OnUnitCancelTraining -= OnCancelTraining;
		TrainProfile.Instance.OnUnitFninshTraining -= OnFninshTraining;
		Profile.instance.tavern.OnTavernUpgradet -= CapacityUpgrade;
		unitProfile.OnAvailableChange -= this.Init;

		// TimeManager can be null during teardown, so only this unsubscribe is guarded.
		if (TimeManager.instance != null) {
			TimeManager.instance.OnTick -= OnTimeTick;
		}
	}

	private void OnFninshTraining(UnitProfile profile)
	{
		UpdateView();
	}

	private void OnCancelTraining(UnitProfile profile)
	{
		UpdateView();
	}

	private void UnitAddedToTrainingQueue(UnitProfile profile)
	{
		UpdateView();
	}

	private void UnitStartTraining(UnitProfile profile)
	{
		UpdateView();
	}

	private void CapacityUpgrade(RaceKind kind)
	{
		UpdateView();
	}

	private void UpdateView()
	{
		UpdateTrainingInfo();
	}

	protected override void OnShortTimeClick()
	{
		if (TrainProfile.Instance.GetTrainingUnitsCount(unitProfile) > 0) {
			OnEscapeTrainOne(this);
		}
	}

	protected override void OnLongTimeClick()
	{
		if (TrainProfile.Instance.GetTrainingUnitsCount(unitProfile) > 0) {
			OnEscapeTrainAll(this);
		}
	}

	public void UpdateTrainingInfo()
	{
		if (unitProfile.available) {
			int trainedValue = TrainProfile.Instance.GetTrainingUnitsCount(unitProfile);
			int alreadyTrained = TrainProfile.Instance.GetTrainedUnitsCount(unitProfile);
			int capacity = Profile.instance.tavern.GetCapacity(unitProfile.Race);

			TrainingValueText.text = trainedValue + " / ";
			// Shows the remaining room: for example, capacity 10 with 4 already trained shows 6,
			// after text such as "3 / ".
			CapacityValueText.text = (capacity - alreadyTrained).ToString();

			UnitIcon.color = alreadyTrained + trainedValue == 0 ? Color.gray : Color.white;

			CancelTrainButton.SetActive(trainedValue > 0);

			bool isMax = capacity - alreadyTrained < 1;

		} else {
			CancelTrainButton.SetActive(false);
		}

		updateTrainingProgress();
	}

	private void updateTrainingProgress()
	{
		UnitProfile firstTrainProgressUnit = TrainProfile.Instance.findFirstTrainingUnit(unitProfile.Id);

		if (firstTrainProgressUnit != null) {
			// The activeSelf checks avoid calling SetActive on every tick when the state has not
			// changed.
			if (!trainProgress.gameObject.activeSelf) {
				trainProgress.gameObject.SetActive(true);
			}
			// Takes the ratio of remaining to total time: for example, 15 of 60 seconds left gives
			// 0.25, so the image empties as training proceeds. Negative values are clamped to 0.
			float fillAmount = firstTrainProgressUnit.timeSlot.restSeconds / firstTrainProgressUnit._data.TrainingTime;

			if (fillAmount < 0) {
				fillAmount = 0;
			}
			trainProgress.fillAmount = fillAmount;

		} else if (trainProgress.gameObject.activeSelf) {
			trainProgress.gameObject.SetActive(false);
		}
	}

	private void OnTimeTick()
	{
		updateTrainingProgress();
	}
}
