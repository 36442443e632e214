/*
 * Keeps one shared countdown for the whole training queue under a fixed TimeManager slot id, shown
 * through the TimeSlotPanel on the same object. When a unit's training starts or is cancelled,
 * that slot is replaced with one lengthened or shortened by the unit's training time. On Start, an
 * existing slot is re-attached. If the panel reports early completion, every unit's training is
 * finished at once.
 */
using UnityEngine;

public class TimePanel : MonoBehaviour
{
	private const string TRAIN_TIME_SLOT_ID = "ITS_MY_TRAIN_SLOT";
	private const string DESTROY_TIME_SLOT_ID = "TEMP_TO_DESTROY";

	private TimeSlotPanel _timeSlotPanel;

	private void OnEnable()
	{
		TrainProfile.Instance.OnUnitStartTraining += OnTrainingTimePlus;
		TrainProfile.Instance.OnUnitCancelTraining += OnTrainingTimeMinus;
	}

	private void OnDisable()
	{
		TrainProfile.Instance.OnUnitStartTraining -= OnTrainingTimePlus;
		TrainProfile.Instance.OnUnitCancelTraining -= OnTrainingTimeMinus;
	}

	private void Start()
	{
		_timeSlotPanel = GetComponent<TimeSlotPanel>();

		_timeSlotPanel.OnUntimelyCompleteTime += UntimelyCompleteTime;

		RecoverTimer();
	}

	void OnTrainingTimePlus(UnitProfile unitProfile)
	{
		int delta = CountNewTime(unitProfile);
		RestartAndSetSlot(delta, true);
	}

	void OnTrainingTimeMinus(UnitProfile unitProfile)
	{
		int delta = CountNewTime(unitProfile);
		RestartAndSetSlot(delta, false);
	}

	private int CountNewTime(UnitProfile unitProfile)
	{
		int trainDuration = (int)unitProfile._data.TrainingTime;
		int poolCount = TrainProfile.Instance.TrainingPool.Count;
		// Also refreshes the speed-up cost from the queue size before the training time is
		// returned.
		_timeSlotPanel.setCooldownCost(poolCount);
		return trainDuration;
	}

	private void RestartAndSetSlot(int trainDuration, bool isAdd)
	{
		TimeSlot oldTimeSlot = TimeManager.instance.GetSlot(TRAIN_TIME_SLOT_ID);

		if (oldTimeSlot != null) {
			// The old slot is renamed first so AddSlot can reuse the fixed id. It is cancelled
			// only after the panel points at the new slot.
			oldTimeSlot.id = DESTROY_TIME_SLOT_ID;
			if (isAdd) {
				trainDuration += oldTimeSlot.restSeconds;
			} else {
				// For example, 30 seconds left minus a cancelled 45-second unit clamps to 0 rather
				// than going negative.
				trainDuration = oldTimeSlot.restSeconds - trainDuration;
				if (trainDuration < 0) {
					trainDuration = 0;
				}
			}
		}

		TimeSlot timeSlot = TimeManager.instance.AddSlot(TRAIN_TIME_SLOT_ID, trainDuration);
		_timeSlotPanel.setTimeSlot(timeSlot);

		if (oldTimeSlot != null) {
			oldTimeSlot.Cancel();
		}
	}

	private void RecoverTimer()
	{
		TimeSlot timeSlot = TimeManager.instance.GetSlot(TRAIN_TIME_SLOT_ID);

		if (timeSlot != null) {
			int poolCount = TrainProfile.Instance.TrainingPool.Count;
			_timeSlotPanel.setCooldownCost(poolCount);
			_timeSlotPanel.setTimeSlot(timeSlot);
		} else {
			_timeSlotPanel.setTimeSlot(null);
		}
	}

	private void UntimelyCompleteTime()
	{
		foreach (UnitProfile unitProfile in Profile.instance.units) {
			TrainProfile.Instance.FinishTrainImmediately(unitProfile, int.MaxValue);
		}
	}
}
