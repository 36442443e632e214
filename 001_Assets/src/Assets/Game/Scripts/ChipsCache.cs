/*
 * Object pool of chip instances, one list per ChipKindLocal value, which doubles as the index into
 * prefabs loaded from Resources. Take hands out a pooled chip, instancing a new one when the list
 * is empty; Chip's hide path calls Put to return it. The constructor pre-creates ten chips of each
 * of the first five kinds, parented under the game's field transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChipsCache
{
	public Game game;
	
	public List<Chip> [] chips;
	
	private GameObject[] chipSources;

	public ChipsCache (Game game)
	{
		this.game = game;
		// Slots 11, 13 and 14 are left without a prefab and are skipped by the missing-prefab
		// check below.
		chipSources = new GameObject[21];

		chipSources[0] = Resources.Load<GameObject>("Game/Chips/ChipBlueRuna");
		chipSources[1] = Resources.Load<GameObject>("Game/Chips/ChipGreenRuna");
		chipSources[2] = Resources.Load<GameObject>("Game/Chips/ChipPurpleRuna");
		chipSources[3] = Resources.Load<GameObject>("Game/Chips/ChipRedRuna");
		chipSources[4] = Resources.Load<GameObject>("Game/Chips/ChipEmptyRuna");
		chipSources[5] = Resources.Load<GameObject>("Game/Chips/ChipArrow");
		chipSources[6] = Resources.Load<GameObject>("Game/Chips/ChipBomb");
		chipSources[7] = Resources.Load<GameObject>("Game/Chips/ChipHammer");
		chipSources[8] = Resources.Load<GameObject>("Game/Chips/ChipLightning");
		chipSources[9] = Resources.Load<GameObject>("Game/Chips/ChipBlueBonus");
		chipSources[10] = Resources.Load<GameObject>("Game/Chips/ChipGreenBonus");
		chipSources[12] = Resources.Load<GameObject>("Game/Chips/ChipRedBonus");
		chipSources[15] = Resources.Load<GameObject>("Game/Chips/ChipChest");
		chipSources[16] = Resources.Load<GameObject>("Game/Chips/ChipDreaminess");
		chipSources[17] = Resources.Load<GameObject>("Game/Chips/ChipBonusDreaminess");
		chipSources[18] = Resources.Load<GameObject>("Game/Chips/ChipBonusChest");
		chipSources[19] = Resources.Load<GameObject>("Game/Chips/ChipRedLightning");
		chipSources[20] = Resources.Load<GameObject>("Game/Chips/ChipLightningUnit");
		
		for (int i = 0; i < chipSources.Length; i++)
		{
			if (chipSources[i] == null && i != 11 && i != 13 && i != 14)
				Debug.LogError("prefab for chip not found: " + i);
		}
		
		// Создать базу фишек
		chips = new List<Chip>[chipSources.Length];
		for (int i = 0; i < chips.Length; i++)
		{
			chips[i] = new List<Chip>();
		}
		
		// Создать стартовое количество фишек
		for (int j = 0; j < 5; j++)
		{
			for (int i = 0; i < 10; i++)
			{
				Create((ChipKindLocal)j);
			}
		}
	}
	
	/// <summary>
	/// The new chip is added to its pool list, so a chip made here stays available to Take until
	/// taken.
	/// </summary>
	public Chip Create (ChipKindLocal kind)
	{
		GameObject chipTaken = (GameObject) MonoBehaviour.Instantiate(chipSources[(int)kind]);
		chipTaken.name = "Chip" + kind.ToString();
		Chip newChip = chipTaken.GetComponent<Chip>();
		newChip.chipTransform.SetParent(game.fieldTransform, false);
		newChip.chipsCache = this;
		chips[(int)kind].Add(newChip);
		return newChip;
	}
	
	public Chip Take(ChipKindLocal kind)
	{
		if (chips.Length < (int)kind)
		{
			Debug.LogError("Achtung! Chips count less then kind index! \n returned NULL");
			return null;
		}

		// An empty pool grows by one instance, which is then handed out.
		if (chips[(int)kind].Count == 0)
			Create(kind);
		
		Chip ch = chips[(int)kind][0];
		chips[(int)kind].Remove(ch);
		return ch;
	}
	
	/// <summary>
	/// Duplicate returns are ignored, so a chip hidden twice sits in its list once.
	/// </summary>
	public void Put(Chip chip)
	{
		if (!chips[(int)chip.kind].Contains(chip))
			chips[(int)chip.kind].Add(chip);
	}
}
