/*
 * Holds one owned item instance: its level, whether it is in use, and a list of randomly rolled
 * secondary params, while base stats and price curves come from ItemInfo. Each instance takes an
 * id from a static counter, and hero profiles store that id to refer to equipped items. Rerolling
 * works in two steps: GetNewSecondParams builds a candidate list that keeps held entries, and
 * ApplySecondParams commits it, again keeping whatever is held at that moment. Change
 * notifications fire OnChange first and then the specific event. FromJSONTemplate and
 * GetJSONTemplate save and restore the instance id, level, usage flag and secondary params.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using taltalia.enums;

public class ItemProfile
{
	public class ItemSecondParam
	{
		/// <summary>
		/// When true, rerolls keep this entry unchanged.
		/// </summary>
		public bool isHold;
		public ItemParamKind kind;
		public float value;
		public float holdPrice;
	}
	
	public class JSONTemplate
	{
		public int id;
		public int ii;
		public int lv;
		public int us;
		public SecondJSONTemplate[] sc;
	}
	
	public class SecondJSONTemplate
	{
		public int kn;
		public float vl;
		public float pr;
	}
	
	/// <summary>
	/// Each constructor call takes the next value; FromJSONTemplate then overwrites the drawn id
	/// with the saved one.
	/// </summary>
	public static int __instanceIdCounter=1;
	public event ItemProfileEventHandler OnChange;
	public event ItemProfileEventHandler OnLevelChange;
	public event ItemProfileEventHandler OnUsedChange;
	public event ItemProfileEventHandler OnSecondChange;

	public int instanceId { get; internal set; }
	
	public ItemInfo info;

	private bool mIsUsed;
	private int mLevel=1;
	
	public List<ItemSecondParam> secondParams = new List<ItemSecondParam>();

	public ItemProfile(ItemInfo info)
	{
		instanceId = __instanceIdCounter++;
		this.info = info;
		// Rolls a full set of secondary params at creation; secondParams starts empty here, so
		// nothing is held and every entry is new.
		secondParams = GetNewSecondParams();
	}

	public int typeId
	{
		get
		{
			return info.id;
		}
	}

	public int level
	{
		get
		{
			return mLevel;
		}

		set
		{
			if (mLevel != value)
			{
				mLevel = value;
				if (OnChange != null) OnChange(this);
				if (OnLevelChange != null) OnLevelChange(this);
				// Reports achievement progress for this rarity at the new level on every level
				// change, not only on those made through upgrade.
				Profile.instance.achievesManager.AddProgressByRarity(AchieveType.UpgradeItems,info.rarity, mLevel, 1);
			}
		}
	}

	public ItemInfo.ItemUpgradeParams actualUpgrade
	{
		get
		{
			return getUpgrade(mLevel);
		}
	}

	public ItemInfo.ItemUpgradeParams nextUpgrade
	{
		get
		{
			return getUpgrade(mLevel + 1);
		}
	}

	public ItemInfo.ItemUpgradeParams getUpgrade(int lvl)
	{
		// Levels above maxLevel are clamped, so at max level nextUpgrade returns the max level's
		// params.
		if (lvl > info.maxLevel) lvl = info.maxLevel;

		ItemInfo.ItemUpgradeParams upgradeData=new ItemInfo.ItemUpgradeParams();
		upgradeData.level = lvl;
		upgradeData.attack = info.attack + (lvl - 1) * info.attackInc;
		upgradeData.attackSpeed = info.attackSpeed;
		upgradeData.hp = info.hp + (lvl - 1) * info.hpInc;
		upgradeData.armor = info.armor + (lvl - 1) * info.armorInc;

		float price=info.upPrice;
		// Price grows geometrically: upPrice 100 with upPriceBoost 1.5 at lvl 3 gives 100 × 1.5 ×
		// 1.5 = 225.
		for(int i=1;i<lvl;i++) price*=info.upPriceBoost;
		upgradeData.price=price;

		return upgradeData;
	}

	public bool canUpgrade
	{
        get { return level < info.maxLevel && level < Profile.instance.townLevel; }
	}

	public void upgrade()
	{
		if (canUpgrade)
		{
			level++;
		}
	}

	public string timeSlotId
	{
		get
		{
			// Instance 12 at level 2 gives "Item12.up2", so the key changes with each level.
			return "Item"+instanceId+".up"+level;
		}
	}

	public bool isUsed
	{
		get
		{
			return mIsUsed;
		}

		set
		{
			if (mIsUsed != value)
			{
				mIsUsed = value;
				if (OnChange != null) OnChange(this);
				if (OnUsedChange != null) OnUsedChange(this);
			}
		}
	}

    public ItemSecondParams getSecondParams()
    {
		var secondParams = new ItemSecondParams();
		foreach (var param in this.secondParams)
		{
			// Each kind assigns rather than adds, so if two entries shared a kind the later one
			// would win; GetNewSecondParams does not roll duplicate kinds.
			switch (param.kind)
			{
				case ItemParamKind.Attack: secondParams.attack = param.value; break;
				case ItemParamKind.AttackSpeed: secondParams.attackSpeed = param.value; break;
				case ItemParamKind.Hp: secondParams.hp = param.value; break;
				case ItemParamKind.Armor: secondParams.armor = param.value; break;
				case ItemParamKind.Evade: secondParams.evade = param.value; break;
				case ItemParamKind.CritChance: secondParams.critChance = param.value; break;
				case ItemParamKind.CooldownTime: secondParams.cooldownTime = param.value; break;
				default: break;
			}
		}
		return secondParams;
	}

	public void ApplySecondParams(List<ItemSecondParam> newParams)
	{
		var result = new List<ItemSecondParam>();
		// Matches entries by position: newParams must have at least secondParams.Count entries,
		// and any extra entries are ignored. Holds are checked on the current list, not on
		// newParams.
		for (int i = 0; i < secondParams.Count; i++)
		{
			if (secondParams[i].isHold) result.Add(secondParams[i]);
			else result.Add(newParams[i]);
		}
		secondParams = result;

		if (OnChange != null) OnChange(this);
		if (OnSecondChange != null) OnSecondChange(this);
    }

	public List<ItemSecondParam> GetNewSecondParams()
	{		
		var newParams = new List<ItemSecondParam>();
		List<ItemParamKind> currentParams = new List<ItemParamKind>();
		foreach (var param in this.secondParams)
		{
			if (param.isHold) 
			{
				newParams.Add(param);
				currentParams.Add(param.kind);
			}
			else 
			{
				newParams.Add(new ItemSecondParam());
			}
		}

		// Pads the list up to info.secondParamsCount; a list that is already that long is not
		// trimmed.
		for (int i = newParams.Count; i < info.secondParamsCount; i++)
		{
			newParams.Add(new ItemSecondParam());
		}

		foreach (var param in newParams)
		{
			if (param.kind == ItemParamKind.None)
			{
				float[] upTo = new float[Info.itemSecondParams.Length];
				float sum = 0f;
				// Builds cumulative drop chances: weights 5, 3, 2 give upTo 5, 8, 10, and a draw
				// of 6.1 picks the second tier.
				for (int i = 0; i < upTo.Length; i++)
				{
					sum += Info.itemSecondParams[i].dropChance;
					upTo[i] = sum;
				}

				float value = UnityEngine.Random.Range(0f, sum);
				ItemSecondParamsInfo secondParam = null;
				for (int i = 0; i < upTo.Length; i++)
				{
					if (value <= upTo[i])
					{
						secondParam = Info.itemSecondParams[i];
						break;
					}
				}

				ItemParamKind kind = ItemParamKind.None;
				// Draws from 1 to 7 (integer Random.Range excludes the upper bound) until it gets
				// a kind this item does not use yet, so each kind appears at most once; the loop
				// ends only if an unused kind remains.
				do
				{
					kind = (ItemParamKind)UnityEngine.Random.Range(1, 8);
				}
				while (currentParams.Contains(kind));
				currentParams.Add(kind);

				param.kind = kind;
				switch (kind)
				{
					case ItemParamKind.Attack: param.value = secondParam.attack; break;
					case ItemParamKind.AttackSpeed: param.value = secondParam.attackSpeed; break;
					case ItemParamKind.Hp: param.value = secondParam.hp; break;
					case ItemParamKind.Armor: param.value = secondParam.armor; break;
					case ItemParamKind.CritChance: param.value = secondParam.critChance; break;
					case ItemParamKind.Evade: param.value = secondParam.evade; break;
					case ItemParamKind.CooldownTime: param.value = secondParam.cooldownTime; break;
				}

				param.holdPrice = secondParam.holdPrice;
			}
		}

		return newParams;
	}

    public static ItemProfile FromJSONTemplate(JSONTemplate template)
    {
        ItemInfo info = Info.GetItemById(template.ii);
        ItemProfile item = new ItemProfile(info);
        // The constructor rolled fresh params and took a counter id, but both are replaced here by
        // saved values; mLevel and mIsUsed are set directly, so no events or achievement progress
        // fire.
        item.instanceId = template.id;
        item.mLevel = template.lv;
        item.mIsUsed = template.us == 1;
        item.secondParams = new List<ItemSecondParam>();
        for (int i = 0; i < template.sc.Length; i++)
        {
            ItemSecondParam secondParam = new ItemSecondParam();
            secondParam.kind = (ItemParamKind)template.sc[i].kn;
            secondParam.value = template.sc[i].vl;
            secondParam.holdPrice = template.sc[i].pr;
            item.secondParams.Add(secondParam);
        }
        return item;
	}

	public JSONTemplate GetJSONTemplate()
	{
	    JSONTemplate template = new JSONTemplate();
		template.id = instanceId;
		template.ii = info.id;
		template.lv = mLevel;
        template.us = mIsUsed ? 1 : 0;
		template.sc = new SecondJSONTemplate[secondParams.Count];
	    for(int i=0;i<secondParams.Count;i++) {
			SecondJSONTemplate sp = new SecondJSONTemplate();
	       sp.kn=(int)secondParams[i].kind;
	       sp.vl=secondParams[i].value;
	       sp.pr=secondParams[i].holdPrice;
	       template.sc[i]=sp;
	    }

		return template;
	}
}
