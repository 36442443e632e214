using System.Collections.Generic;
using UnityEngine;

// The player's side of the sea battle: the ship, and what the chips matched on the field make it do.
// Info.seaChips says, for each chip kind, how many chips reach levels 1 to 3 and what each level gives.
public class PlayerS : MonoBehaviour
{
	public Ship ship;

	public void Init(ShipBattleField battleField, Game game, EnemyS enemy)
	{
		if (ship == null) ship = GetComponentInChildren<Ship>();
		ship.Init(this, enemy);
	}

	public void notifyGameOver()
	{
		ship.notifyGameOver();
	}

	public void applyChips(List<Chip> chips)
	{
		Dictionary<ChipKindLocal, int> counts = new Dictionary<ChipKindLocal, int>();
		foreach (Chip chip in chips)
		{
			int count;
			counts.TryGetValue(chip.kind, out count);
			counts[chip.kind] = count + 1;
		}

		foreach (KeyValuePair<ChipKindLocal, int> pair in counts)
		{
			SeaChipInfo info = findInfo(ChipKindMapper.map(pair.Key));
			if (info == null) continue;
			int level = pair.Value >= info.quantity3 ? 3 : pair.Value >= info.quantity2 ? 2 : pair.Value >= info.quantity1 ? 1 : 0;
			if (level > 0) apply(info, level);
		}
	}

	private static SeaChipInfo findInfo(taltalia.enums.ChipKind kind)
	{
		if (Info.seaChips == null) return null;
		foreach (SeaChipInfo info in Info.seaChips)
		{
			if (info.id == (int)kind) return info;
		}
		return null;
	}

	private void apply(SeaChipInfo info, int level)
	{
		if (pick(level, info.health1, info.health2, info.health3) > 0f) ship.AddHealth(level);
		if (pick(level, info.freeze1, info.freeze2, info.freeze3) > 0f) ship.FreezeEntity(level);

		ArrowType arrow;
		if (info.fireDamage > 0f) arrow = ArrowType.Fire;
		else if (info.slowDamage > 0f) arrow = ArrowType.Slow;
		else if (info.staveDamage > 0f) arrow = ArrowType.Throw;
		else if (info.pierceDamage > 0f) arrow = ArrowType.All;
		else if (pick(level, info.damage1, info.damage2, info.damage3) > 0f) arrow = ArrowType.One + (level - 1);
		else return;

		// a level-2 or level-3 match shoots its arrows in a quick group
		for (int i = 0; i < level; i++)
		{
			ship.AddNextArrow(new ShipShotDesc(arrow, 1, level > 1));
		}
	}

	private static float pick(int level, float first, float second, float third)
	{
		return level == 1 ? first : level == 2 ? second : third;
	}
}
