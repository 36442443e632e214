/*
 * Displays and buys capacity upgrades for one race's tavern. Init stores the race, fills the
 * capacity, increment and price labels from the tavern, and keeps them current on every tavern
 * upgrade event. The upgrade button pays and upgrades only when the player can afford the price
 * and the tavern allows another level.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainCapacityPanel : MonoBehaviour
{
	private const string UpgradeVBaluePattern = "+ {0}";

	public event OnBuyAction OnBuy = () => { };

	public Text CapacityLabel;
	public Text UpgradeValueLabel;
	public Text UpgradePriceLabel;

	public RaceKind CurrentUnitsRace = RaceKind.Beasts; 

	public void Init(RaceKind currentRace)
	{
		CurrentUnitsRace = currentRace;
		UpdateView();

		Profile.instance.tavern.OnTavernUpgradet += OnTavernUpgradet;
	}

	public void OnDestroy()
	{
		Profile.instance.tavern.OnTavernUpgradet -= OnTavernUpgradet;
	}

	/// <summary>
	/// Refreshes on any race's upgrade, because the race argument is not compared with
	/// CurrentUnitsRace.
	/// </summary>
	private void OnTavernUpgradet(RaceKind tavetnkind)
	{
		UpdateView();
	}

	public void UpdateView()
	{
		CapacityLabel.text = CurrentCapacity.ToString();
		UpgradeValueLabel.text = string.Format(UpgradeVBaluePattern, UpgradeValue);
		UpgradePriceLabel.text = Utils.formatCountText(UpgradePrice.count);
	}

	public ResourceCount UpgradePrice
	{
		get
		{
			return Profile.instance.tavern.GetUpgradePrice(CurrentUnitsRace);
		}
	}

	public int UpgradeValue
	{
		get
		{
			return Profile.instance.tavern.GetUpgradeDeltaValue(CurrentUnitsRace);
		}
	}

	public int CurrentCapacity
	{
		get
		{
			return Profile.instance.tavern.GetCapacity(CurrentUnitsRace);
		}
	}

	public void OnUpgradeButtonPress()
	{
		TryUpgrade();
	}

	private void TryUpgrade()
	{
		// The price is subtracted before UpgradeLevel runs, so the player pays the price read at
		// the current level.
		if (Profile.instance.isEnoughResourcesToPay(UpgradePrice) && Profile.instance.tavern.CanUpgrade(CurrentUnitsRace)) {
			Profile.instance.SubstractResource(UpgradePrice);
			Profile.instance.tavern.UpgradeLevel(CurrentUnitsRace);
		}
	}
}
