/*
 * Builds a tavern from its level rows and maps a tavern id to a race by the tavern's position in
 * Info.taverns. Each level row becomes one TavernUpgradeInfo, kept in row order.
 */
using System.Collections.Generic;

public class TavernInfo
{
	public int Id;
	public List<TavernUpgradeInfo> Upgrades = new List<TavernUpgradeInfo>();

	public RaceKind UnitsRace
	{
		get { return GetRaceByTavernId(this.Id); }
	}

	public static TavernInfo FromLevelTemplates(StaticInfoTemplate.TavernLevelTemplate[] levelTemplates)
	{
		TavernInfo tavernInfo = new TavernInfo();
		// An empty array throws here, because the id is read from row 0.
		tavernInfo.Id = levelTemplates[0].id;

		foreach (StaticInfoTemplate.TavernLevelTemplate template in levelTemplates)
		{
			tavernInfo.Upgrades.Add(new TavernUpgradeInfo {Capacity = template.cp, Level = template.lv, Price = template.pr});
		}
		
		return tavernInfo;
	}

	public static RaceKind GetRaceByTavernId(int id)
	{
		if (!Info.IsInited)
		{
			return RaceKind.Warriors;
		}

		int index = -1;
		for (int i = 0; i < Info.taverns.Length; i++) 
		{
			if(Info.taverns[i].Id == id)
			{
				index = i;
				break;
			}
		}
		if (index < 0)
		{
			return RaceKind.Warriors;
		}
		// The race is the 1-based position in Info.taverns: index 0 gives (RaceKind)1 and index 2
		// gives (RaceKind)3. An unknown id, or Info not yet inited, gives Warriors.
		return (RaceKind)index + 1;
	}
}

public class TavernUpgradeInfo
{
	public int Level;
	public float Capacity;
	public float Price;
}
