/*
 * Wires the training tab for one tavern race. init passes the race to the capacity panel, takes
 * that race's units from the profile in order, and binds each one to the buy widget and train
 * widget at the same index, subscribing to their events. Buying spends gold and queues units in
 * TrainProfile, and cancelling refunds TrainingCost for each unit removed. OnBuyAllTrainings
 * spends one rune per queued unit to finish everything at once. Five widgets of each kind and five
 * units per race are expected, and mismatches are only logged.
 */
using System;
using UnityEngine;
using Purchases;

public class TrainMainTab : MonoBehaviour
{
	public BuyUnitWidget[] BuyUnitWidgets;
	public TrainUnitWidget[] TrainUnitWidgets;
	public TrainCapacityPanel CapacityPanel;
	private RaceKind _currentRace;

	void Start()
	{
		validate();
	}

	void validate()
	{
		if(BuyUnitWidgets.Length != 5) {
			Debug.LogError("not all of the BuyUnitWidgets are set");
		}

		if (TrainUnitWidgets.Length != 5) {
			Debug.LogError("not all of the TrainUnitWidgets are set");
		}
	}

	public void OnDestroy()
	{
		// The fixed count of 5 matches the validate check, and null slots are skipped.
		for (int i = 0; i < 5; i++) {
			if (BuyUnitWidgets[i]) {
				BuyUnitWidgets[i].OnBuyOne -= OnBuyOneUnit;
				BuyUnitWidgets[i].OnBuyAll -= OnBuyAllUnits;
			}

			if (TrainUnitWidgets[i]) {
				TrainUnitWidgets[i].OnEscapeTrainOne -= OnEscapeTrainOneUnit;
				TrainUnitWidgets[i].OnEscapeTrainAll -= OnEscapeTrainAllUnits;
			}
		}
	}

	public void init(RaceKind tavernRace)
	{
		_currentRace = tavernRace;
		CapacityPanel.Init(_currentRace);
		InitWidgets(_currentRace);
	}

	private void InitWidgets(RaceKind race)
	{
		UnitProfile[] unitOfRace = Array.FindAll(
			Profile.instance.units, x => x.Race == _currentRace
		);
		if (unitOfRace.Length != 5) {
			Debug.LogError("unit count mismatch: " + unitOfRace.Length);
		}

		// Each available buy widget moves itself to the first sibling in UpdateView. Binding in
		// reverse therefore leaves the cells in array order, with index 0 on top.
		for (int i = unitOfRace.Length - 1; i >= 0; i--) {
			BuyUnitWidgets[i].SetUnit(unitOfRace[i]);
			BuyUnitWidgets[i].OnBuyOne += OnBuyOneUnit;
			BuyUnitWidgets[i].OnBuyAll += OnBuyAllUnits;

			TrainUnitWidgets[i].SetUnit(unitOfRace[i]);
			TrainUnitWidgets[i].OnEscapeTrainOne += OnEscapeTrainOneUnit;
			TrainUnitWidgets[i].OnEscapeTrainAll += OnEscapeTrainAllUnits;
		}
	}

	private void OnEscapeTrainAllUnits(UnitWidget unitwidget)
	{
		TrainUnitWidget trainWidget = (TrainUnitWidget)unitwidget;

		int trainCount = TrainProfile.Instance.GetTrainingUnitsCount(trainWidget.unitProfile);
		if (trainCount <= 0)
			return;
		
		// For example, 3 queued units at cost 20 refund 60 gold before the queue is cut.
		Profile.instance.gold += trainWidget.TrainingCost * trainCount;
		TrainProfile.Instance.CancelTraining(trainWidget.unitProfile, trainCount);
	}

	private void OnEscapeTrainOneUnit(UnitWidget unitwidget)
	{
		TrainUnitWidget trainWidget = (TrainUnitWidget)unitwidget;

		int trainCount = TrainProfile.Instance.GetTrainingUnitsCount(trainWidget.unitProfile);
		if (trainCount <= 0)
			return;

		Profile.instance.gold += trainWidget.TrainingCost;
		TrainProfile.Instance.CancelTraining(trainWidget.unitProfile, 1);
	}

	private void OnBuyAllUnits(UnitWidget unitwidget)
	{
		BuyUnitWidget trainWidget = (BuyUnitWidget)unitwidget;
		bool isMax = TrainProfile.Instance.IsMaxSizeOrdered(trainWidget.unitProfile);

		int trainCount = TrainProfile.Instance.GetAvailableUnitsCount(trainWidget.unitProfile);

		for (int i = 0; i < trainCount; ++i) {
			// isMax is read once before the loop, so queuing units here does not change it, and
			// only the gold check stops further purchases.
			if (Profile.instance.gold >= trainWidget.TrainingCost && !isMax) {
				Profile.instance.gold -= trainWidget.TrainingCost;
				TrainProfile.Instance.AddUnitToTraining(trainWidget.unitProfile, i);
			} else {
				Debug.Log("no gold or pool is empty");
			}
		}
	}

	private void OnBuyOneUnit(UnitWidget unitwidget)
	{
		BuyUnitWidget trainWidget = (BuyUnitWidget)unitwidget;
		bool isMax = TrainProfile.Instance.IsMaxSizeOrdered(trainWidget.unitProfile);

		if (Profile.instance.gold >= trainWidget.TrainingCost && !isMax) {
			Profile.instance.gold -= trainWidget.TrainingCost;
			TrainProfile.Instance.AddUnitToTraining(trainWidget.unitProfile, 1);
		} else {
			Debug.Log("no gold or pool is empty");
		}
	}

	public void OnBuyAllTrainings()
	{
		// For example, 4 queued units cost 4 runes. With fewer runes, nothing happens beyond a
		// log.
		int trainCount = TrainProfile.Instance.TrainingPool.Count;
		if (Profile.instance.runes >= trainCount) {
			Profile.instance.runes -= trainCount;

			foreach (var unit in Profile.instance.units) {
				TrainProfile.Instance.FinishTrainImmediately(unit, 100);
			}
		} else {
			Debug.Log("no runes");
		}
	}
}
