using UnityEngine;

/// <summary>
/// Extends level data with PvE map names, a boss id, a unit type, and per-slot unit quantities and
/// levels. FromTemplate packs the template's five quantity fields and five level fields into
/// arrays. It also resolves the win and lose rewards by id through Info at build time.
/// </summary>
public class PvELevelInfo : TypedLevelInfo
{
	public string mapNameEn;
	public string mapNameRu;
	public int bossId;
	public int UnitType;
	private int[] unitQuantity;
	private int[] unitLevel;

	/// <summary>
	/// Slots are 1-based, so idx 1 reads unitQuantity[0] and idx 5 reads unitQuantity[4]. An idx of
	/// 0 or 6 logs an error and returns -1.
	/// </summary>
	public int GetUnitQuantity(int idx)
	{
		if (1 <= idx && idx <= unitQuantity.Length)
		{
			return this.unitQuantity[idx - 1];
		}
		Debug.LogError("wrong unit index: " + idx);
		return -1;
	}

	/// <summary>
	/// Follows the same 1-based rule as GetUnitQuantity, but over unitLevel.
	/// </summary>
	public int GetUnitLevel(int idx)
	{
		if (1 <= idx && idx <= this.unitLevel.Length)
		{
			return this.unitLevel[idx - 1];
		}
		Debug.LogError("wrong unit index: " + idx);
		return -1;
	}

	public static PvELevelInfo FromTemplate(StaticInfoTemplate.LevelTemplate template)
	{
		return new PvELevelInfo
		{
			mapId = template.mid,
			mapNameEn = template.mne,
			mapNameRu = template.mnr,
			id = template.id,
			nameEn = template.ne,
			nameRu = template.nr,
			bossId = template.bid,
			gateLevel = template.glv,
			unit1Id = template.u1,
			unit2Id = template.u2,
			unit3Id = template.u3,
			unit4Id = template.u4,
			unit5Id = template.u5,
			LevelType = template.lt,
			UnitType = template.ut,
			unitQuantity = new int[]
			{
				template.q1, template.q2, template.q3, template.q4, template.q5
			},
			unitLevel = new int[]
			{
				template.l1, template.l2, template.l3, template.l4, template.l5
			},
			winReward = Info.GetRewardById(template.wr),
			loseReward = Info.GetRewardById(template.lr)
		};
	}
}
