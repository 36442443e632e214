/*
 * Tracks an upgrade level for each race's tavern and looks up that level's capacity and price in
 * Info.taverns. A race with no dictionary entry counts as level 1, so the dictionary only holds
 * races upgraded at least once. UpgradeLevel bumps the stored level and fires both events, and the
 * JSON template saves and restores the dictionary as kind/level pairs.
 */
using System.Collections.Generic;

public class TavernProfile {
	public event TavernProfileEventHandler OnChange;

	public event TavernProfileAction OnTavernUpgradet = delegate { };
	
	private Dictionary<RaceKind, int> _currentTavernLevels = new Dictionary<RaceKind, int>();
	
	private TavernUpgradeInfo GetCurrentTavernUpgrade(RaceKind tavernKind)
	{
		int currentLevel = GetCurrentTavernLevel(tavernKind);
		
		return GetCurrentTavernUpgrade(tavernKind, currentLevel);
	}

	private int GetCurrentTavernLevel(RaceKind tavernKind)
	{
		int currentLevel = 1;
		if (_currentTavernLevels.ContainsKey(tavernKind))
		{
			currentLevel = _currentTavernLevels[tavernKind];
		}
		return currentLevel;
	}

	/// <summary>
	/// Returns the first upgrade with exactly this level among taverns of the matching race, or
	/// null when none exists; callers treat null as zero capacity or as no further upgrade.
	/// </summary>
	private TavernUpgradeInfo GetCurrentTavernUpgrade(RaceKind tavernKind, int tavernLevel)
	{
		foreach (TavernInfo tavernInfo in Info.taverns)
		{
			if (tavernInfo.UnitsRace == tavernKind)
			{
				foreach (TavernUpgradeInfo upgradeInfo in tavernInfo.Upgrades)
				{
					if (upgradeInfo.Level == tavernLevel)
					{
						return upgradeInfo;
					}
				}
			}
		}
		
		return null;
	}

	public int GetCapacity(RaceKind tavernKind)
	{
		TavernUpgradeInfo upgradeInfo = GetCurrentTavernUpgrade(tavernKind);

		return (int)(upgradeInfo == null ? 0 : upgradeInfo.Capacity);
	}
	
	public ResourceCount GetUpgradePrice(RaceKind tavernKind)
	{
		return new ResourceCount(ResourceKind.Medals, (int) GetCurrentTavernUpgrade(tavernKind).Price);
	}

	public int GetUpgradeDeltaValue(RaceKind tavernKind)
	{
		int currentLevel = GetCurrentTavernLevel(tavernKind);
		int currentValue = (int) GetCurrentTavernUpgrade(tavernKind, currentLevel).Capacity;

		TavernUpgradeInfo nextTavernUpgradeInfo = GetCurrentTavernUpgrade(tavernKind, currentLevel + 1);
		int nextValue = (int)(nextTavernUpgradeInfo == null ? 0 : nextTavernUpgradeInfo.Capacity);

		// If capacity is 10 at level 2 and 15 at level 3, this gives 5; when there is no next
		// level it gives 0 rather than a negative value.
		int result = nextValue == 0 ? 0 : nextValue - currentValue;
		return result;
	}

	public void UpgradeLevel(RaceKind tavernKind)
	{
		if (_currentTavernLevels.ContainsKey(tavernKind))
		{
			_currentTavernLevels[tavernKind]++;
		}
		else
		{
			// The first upgrade moves from the implicit level 1 to 2.
			_currentTavernLevels.Add(tavernKind, 2);
		}
		OnTavernUpgradet(tavernKind);
		if (OnChange!=null) OnChange(this);
	}
	
	public bool CanUpgrade(RaceKind tavernKind)
	{
		TavernUpgradeInfo upgradeInfo = GetCurrentTavernUpgrade(tavernKind, GetCurrentTavernLevel(tavernKind) + 1);
		return upgradeInfo != null;
	}
	
	public void UnpdateFromJSONTemplate(JSONTemplate template) {
		// Replaces the whole map, so races absent from the template fall back to level 1.
		this._currentTavernLevels = new Dictionary<RaceKind, int>();
		foreach (var level in template.lv) {
			this._currentTavernLevels.Add((RaceKind)level.kn, level.lv);
		}
    }

	public JSONTemplate GetJSONTemplate()
	{
		JSONTemplate result = new JSONTemplate();

		// Sized to the dictionary and filled in its enumeration order.
		result.lv = new LevelJSONTemplate[this._currentTavernLevels.Count];
		int count = 0;
		foreach (var level in this._currentTavernLevels)
		{
			var templateLvl = new LevelJSONTemplate();
			templateLvl.kn = (int)level.Key;
			templateLvl.lv = level.Value;
			result.lv[count] = templateLvl;

			count++;
		}

		return result;
	}

	public class JSONTemplate {
		public LevelJSONTemplate[] lv;
	}

	public class LevelJSONTemplate {
		public int kn;
		public int lv;
	}
}
