using System.Collections.Generic;
using UnityEngine;

// The player's side of the sea battle: the ship, and what the chips matched on the field make it do.
// Info.seaChips says, for each chip kind, what each of its levels 1 to 3 gives.
public class PlayerS : MonoBehaviour
{
	public Ship ship;

	private ShipBattleField _battleField;

	public void Init(ShipBattleField battleField, Game game, EnemyS enemy)
	{
		if (ship == null) ship = GetComponentInChildren<Ship>();
		_battleField = battleField;
		ship.Init(this, enemy);
	}

	// the battle is over when the ship has no health left
	void FixedUpdate()
	{
		if (_battleField != null && !ship.isAlive) _battleField.GameOver();
	}

	public void notifyGameOver()
	{
		_battleField = null;
		ship.notifyGameOver();
	}

	// a bonus chip collected on the field (or a lightning to a unit) does what its kind does at the chip's level
	public void applyChips(List<Chip> chips)
	{
		foreach (Chip chip in chips)
		{
			SeaChipInfo info = findInfo(ChipKindMapper.map(chip.kind));
			if (info != null) apply(info, Mathf.Clamp(chip.bonusLevel, 1, 3));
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
